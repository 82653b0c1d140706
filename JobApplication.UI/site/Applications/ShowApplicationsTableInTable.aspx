<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.ShowApplicationsTableInTable" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.ShowApplicationsTableInTable" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<%@ Register TagPrefix="JobApplication" TagName="ThemeButton" Src="../Shared/ThemeButton.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:ApplicationsTableControl ID="ApplicationsTableControl" runat="server">
  <h2><asp:Literal ID="ApplicationsTitle" runat="server" Text="Applications" /></h2>
  <asp:TextBox ID="ApplicationsSearch" runat="server" />
  <JobApplication:ThemeButton ID="ApplicationsSearchButton" runat="server" Button-Text="Search" />
  <div>
    <asp:Literal ID="AvaliableToStartLabel" runat="server" Text="Available To Start" />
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
      <th><asp:Label ID="ApplicantDetails" runat="server" Text="Applicant Details" /></th>
      <th><asp:Literal ID="ChildTableLabel" runat="server" Text="Education and Employment History" /></th>
    </tr>
    <asp:Repeater ID="ApplicationsTableControlRepeater" runat="server">
      <ItemTemplate>
        <JobApplication:ApplicationsTableControlRow ID="ApplicationsTableControlRow" runat="server">
          <tr valign="top">
            <td><asp:CheckBox ID="ApplicationsRecordRowSelection" runat="server" /></td>
            <td>
              <asp:ImageButton ID="ApplicationsRowViewButton" runat="server" AlternateText="View" />
              <asp:ImageButton ID="ApplicationsRowEditButton" runat="server" AlternateText="Edit" />
              <asp:ImageButton ID="ApplicationsRowCopyButton" runat="server" AlternateText="Copy" />
              <asp:ImageButton ID="ApplicationsRowDeleteButton" runat="server" AlternateText="Delete" />
            </td>
            <td>
              <asp:Label ID="ApplicationID" runat="server" Text="Application" /> <asp:Literal ID="ID1" runat="server" /><br />
              <asp:Literal ID="FirstName" runat="server" /> <asp:Literal ID="LastName" runat="server" /><br />
              <asp:Literal ID="Address" runat="server" /><br />
              <asp:Literal ID="City" runat="server" /> <asp:Literal ID="State" runat="server" /> <asp:Literal ID="ZIP" runat="server" /><br />
              <asp:Literal ID="EmailAddress" runat="server" />
              <asp:Label ID="HomePhoneLabel1" runat="server" Text="Home:" /> <asp:Literal ID="HomePhone" runat="server" /><br />
              <asp:Label ID="WorkPhoneLabel1" runat="server" Text="Work:" /> <asp:Literal ID="WorkPhone" runat="server" /><br />
              <asp:Label ID="AvailableToStartLabel1" runat="server" Text="Available To Start:" /> <asp:Literal ID="AvaliableToStart" runat="server" /><br />
              <asp:Label ID="PositionLabel" runat="server" /> <asp:Literal ID="JobOpeningID" runat="server" /><br />
              <asp:Image ID="Image" runat="server" AlternateText="Image" />
            </td>
            <td>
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
        </JobApplication:ApplicationsTableControlRow>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <JobApplication:Pagination ID="ApplicationsPagination" runat="server" />
</JobApplication:ApplicationsTableControl>
</asp:Content>
