<%@ Page Language="C#" MasterPageFile="~/Shared/Site.master" Inherits="JobApplication.UI.AddApplications" %>
<%@ Register TagPrefix="JobApplication" Namespace="JobApplication.UI.Controls.AddApplications" Assembly="JobApplication.UI" %>
<%@ Register TagPrefix="JobApplication" TagName="Pagination" Src="../Shared/Pagination.ascx" %>
<asp:Content ContentPlaceHolderID="PageContent" runat="server">
<JobApplication:ApplicationsRecordControl ID="ApplicationsRecordControl" runat="server">
  <h2>Add Application</h2>
  <table>
    <tr><td>First Name</td><td><asp:TextBox ID="FirstName" runat="server" /></td></tr>
    <tr><td>Last Name</td><td><asp:TextBox ID="LastName" runat="server" /></td></tr>
    <tr><td>Address</td><td><asp:TextBox ID="Address" runat="server" /></td></tr>
    <tr><td>City</td><td><asp:TextBox ID="City" runat="server" /></td></tr>
    <tr><td>State</td><td><asp:TextBox ID="State" runat="server" /></td></tr>
    <tr><td>ZIP</td><td><asp:TextBox ID="ZIP" runat="server" /></td></tr>
    <tr><td>Email Address</td><td><asp:TextBox ID="EmailAddress" runat="server" /></td></tr>
    <tr><td>Home Phone</td><td><asp:TextBox ID="HomePhone" runat="server" /></td></tr>
    <tr><td>Work Phone</td><td><asp:TextBox ID="WorkPhone" runat="server" /></td></tr>
    <tr><td>SSN</td><td><asp:TextBox ID="SSN" runat="server" /></td></tr>
    <tr><td>Image</td><td><asp:TextBox ID="Image" runat="server" /></td></tr>
    <tr><td>Available To Start</td><td><asp:TextBox ID="AvaliableToStart" runat="server" /></td></tr>
    <tr><td>Job Opening</td><td><asp:DropDownList ID="JobOpeningID" runat="server" /></td></tr>
  </table>
  <JobApplication:EducationTableControl ID="EducationTableControl" runat="server">
    <h3>Education</h3>
    <div>
      <asp:ImageButton ID="EducationAddButton" runat="server" AlternateText="Add" />
      <asp:ImageButton ID="EducationDeleteButton" runat="server" AlternateText="Delete" />
      <asp:ImageButton ID="EducationResetButton" runat="server" AlternateText="Reset" />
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
                <td><asp:TextBox ID="SchoolName" runat="server" /></td>
                <td><asp:TextBox ID="SchoolLocation" runat="server" /></td>
                <td><asp:TextBox ID="AttendedFrom" runat="server" /></td>
                <td><asp:TextBox ID="AttendedTo" runat="server" /></td>
                <td><asp:TextBox ID="CreditHoursCompleted" runat="server" /></td>
                <td><asp:TextBox ID="Graduate" runat="server" /></td>
                <td><asp:TextBox ID="Major" runat="server" /></td>
                <td><asp:TextBox ID="Minor" runat="server" /></td>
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
      <asp:ImageButton ID="EmploymentHistoryAddButton" runat="server" AlternateText="Add" />
      <asp:ImageButton ID="EmploymentHistoryDeleteButton" runat="server" AlternateText="Delete" />
      <asp:ImageButton ID="EmploymentHistoryResetButton" runat="server" AlternateText="Reset" />
    </div>
    <table>
      <tr>
        <th><asp:CheckBox ID="EmploymentHistoryToggleAll" runat="server" /></th>
        <th></th>
        <th><asp:LinkButton ID="EmployerNameLabel1" runat="server" Text="Employer Name" /></th>
        <th><asp:LinkButton ID="EmployerLocationLabel1" runat="server" Text="Employer Location" /></th>
        <th><asp:LinkButton ID="DateStartedLabel" runat="server" Text="Date Started" /></th>
        <th><asp:LinkButton ID="DateLeftLabel" runat="server" Text="Date Left" /></th>
        <th><asp:LinkButton ID="JobTitleLabel" runat="server" Text="Job Title" /></th>
      </tr>
      <asp:Repeater ID="EmploymentHistoryTableControlRepeater" runat="server">
        <ItemTemplate>
          <JobApplication:EmploymentHistoryTableControlRow ID="EmploymentHistoryTableControlRow" runat="server">
            <tr>
              <td><asp:CheckBox ID="EmploymentHistoryRecordRowSelection" runat="server" /></td>
              <td><asp:ImageButton ID="EmploymentHistoryRowDeleteButton" runat="server" AlternateText="Delete" /></td>
                <td><asp:TextBox ID="EmployerName" runat="server" /></td>
                <td><asp:TextBox ID="EmployerLocation" runat="server" /></td>
                <td><asp:TextBox ID="DateStarted" runat="server" /></td>
                <td><asp:TextBox ID="DateLeft" runat="server" /></td>
                <td><asp:TextBox ID="JobTitle" runat="server" /></td>
            </tr>
          </JobApplication:EmploymentHistoryTableControlRow>
        </ItemTemplate>
      </asp:Repeater>
    </table>
    <JobApplication:Pagination ID="EmploymentHistoryPagination" runat="server" />
  </JobApplication:EmploymentHistoryTableControl>
</JobApplication:ApplicationsRecordControl>
<div>
  <asp:ImageButton ID="SaveButton" runat="server" AlternateText="Save" OnClick="SaveButton_Click" />
  <asp:ImageButton ID="CancelButton" runat="server" AlternateText="Cancel" OnClick="CancelButton_Click" />
</div>
</asp:Content>
