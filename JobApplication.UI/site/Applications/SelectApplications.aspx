<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.SelectApplications" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.SelectApplications" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="PaginationShort" Src="../Shared/PaginationShort.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:ApplicationsRecordControl ID="ApplicationsRecordControl" runat="server">
  <h2><asp:Literal ID="ApplicationsTitle" runat="server" Text="Select Applications" /></h2>
  <asp:TextBox ID="ApplicationsSearch" runat="server" />
  <JobApplication:ThemeButton ID="ApplicationsSearchButton" runat="server" Button-Text="Search" />
  <div>
    <asp:Literal ID="FirstNameLabel1" runat="server" Text="First Name" />
    <asp:ListBox ID="FirstNameFilter" runat="server" SelectionMode="Multiple" />
    <asp:Literal ID="JobOpeningIDLabel1" runat="server" Text="Job Opening" />
    <asp:ListBox ID="JobOpeningIDFilter" runat="server" SelectionMode="Multiple" />
    <JobApplication:ThemeButton ID="ApplicationsFilterButton1" runat="server" Button-Text="Filter" />
  </div>
  <div>
    <asp:ImageButton ID="ApplicationsNewButton" runat="server" AlternateText="New" />
    <asp:ImageButton ID="ApplicationsCopyButton" runat="server" AlternateText="Copy" />
    <asp:ImageButton ID="ApplicationsEditButton" runat="server" AlternateText="Edit" />
    <asp:ImageButton ID="ApplicationsDeleteButton" runat="server" AlternateText="Delete" />
    <asp:ImageButton ID="ApplicationsRefreshButton" runat="server" AlternateText="Refresh" />
    <asp:ImageButton ID="ApplicationsResetButton" runat="server" AlternateText="Reset" />
  </div>
  <JobApplication:PaginationShort ID="ApplicationsPagination" runat="server" />
  <table>
    <tr><td><asp:Literal ID="FirstNameLabel" runat="server" Text="First Name" /></td><td><asp:Literal ID="FirstName" runat="server" /></td>
        <td><asp:Literal ID="LastNameLabel" runat="server" Text="Last Name" /></td><td><asp:Literal ID="LastName" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="AddressLabel" runat="server" Text="Address" /></td><td><asp:Literal ID="Address" runat="server" /></td>
        <td><asp:Literal ID="CityLabel" runat="server" Text="City" /></td><td><asp:Literal ID="City" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="StateLabel" runat="server" Text="State" /></td><td><asp:Literal ID="State" runat="server" /></td>
        <td><asp:Literal ID="ZIPLabel" runat="server" Text="ZIP" /></td><td><asp:Literal ID="ZIP" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="EmailAddressLabel" runat="server" Text="Email Address" /></td><td><asp:Literal ID="EmailAddress" runat="server" /></td>
        <td><asp:Literal ID="SSNLabel" runat="server" Text="SSN" /></td><td><asp:Literal ID="SSN" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="HomePhoneLabel" runat="server" Text="Home Phone" /></td><td><asp:Literal ID="HomePhone" runat="server" /></td>
        <td><asp:Literal ID="WorkPhoneLabel" runat="server" Text="Work Phone" /></td><td><asp:Literal ID="WorkPhone" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="AvaliableToStartLabel" runat="server" Text="Available To Start" /></td><td><asp:Literal ID="AvaliableToStart" runat="server" /></td>
        <td><asp:Literal ID="JobOpeningIDLabel" runat="server" Text="Job Opening" /></td><td><asp:Literal ID="JobOpeningID" runat="server" /></td></tr>
    <tr><td><asp:Literal ID="ImageLabel" runat="server" Text="Image" /></td><td><asp:Literal ID="Image" runat="server" /></td></tr>
  </table>

  <JobApplication:EducationTableControl ID="EducationTableControl" runat="server">
    <h3>Education</h3>
    <div>
      <asp:ImageButton ID="EducationDeleteButton" runat="server" AlternateText="Delete" />
      <asp:ImageButton ID="EducationRefreshButton" runat="server" AlternateText="Refresh" />
      <asp:ImageButton ID="EducationResetButton" runat="server" AlternateText="Reset" />
      <asp:ImageButton ID="EducationExportCSVButton" runat="server" AlternateText="Export CSV" />
      <asp:ImageButton ID="EducationExportExcelButton" runat="server" AlternateText="Export Excel" />
      <asp:ImageButton ID="EducationPDFButton" runat="server" AlternateText="PDF" />
      <asp:ImageButton ID="EducationWordButton" runat="server" AlternateText="Word" />
      <asp:ImageButton ID="EducationImportButton" runat="server" AlternateText="Import" />
    </div>
    <table>
      <tr>
        <th><asp:CheckBox ID="EducationToggleAll" runat="server" /></th>
        <th></th>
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
              <td><asp:CheckBox ID="EducationRecordRowSelection" runat="server" /></td>
              <td><asp:ImageButton ID="EducationRowDeleteButton" runat="server" AlternateText="Delete" /></td>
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
    <JobApplication:Pagination ID="EducationPagination" runat="server" />
  </JobApplication:EducationTableControl>

  <JobApplication:EmploymentHistoryTableControl ID="EmploymentHistoryTableControl" runat="server">
    <h3>Employment History</h3>
    <div>
      <asp:ImageButton ID="EmploymentHistoryDeleteButton" runat="server" AlternateText="Delete" />
      <asp:ImageButton ID="EmploymentHistoryRefreshButton" runat="server" AlternateText="Refresh" />
      <asp:ImageButton ID="EmploymentHistoryResetButton" runat="server" AlternateText="Reset" />
      <asp:ImageButton ID="EmploymentHistoryExportCSVButton" runat="server" AlternateText="Export CSV" />
      <asp:ImageButton ID="EmploymentHistoryExportExcelButton" runat="server" AlternateText="Export Excel" />
      <asp:ImageButton ID="EmploymentHistoryPDFButton" runat="server" AlternateText="PDF" />
      <asp:ImageButton ID="EmploymentHistoryWordButton" runat="server" AlternateText="Word" />
      <asp:ImageButton ID="EmploymentHistoryImportButton" runat="server" AlternateText="Import" />
    </div>
    <table>
      <tr>
        <th><asp:CheckBox ID="EmploymentHistoryToggleAll" runat="server" /></th>
        <th></th>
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
              <td><asp:CheckBox ID="EmploymentHistoryRecordRowSelection" runat="server" /></td>
              <td><asp:ImageButton ID="EmploymentHistoryRowDeleteButton" runat="server" AlternateText="Delete" /></td>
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
    <JobApplication:Pagination ID="EmploymentHistoryPagination" runat="server" />
  </JobApplication:EmploymentHistoryTableControl>
</JobApplication:ApplicationsRecordControl>
</asp:Content>
