<%@ Reference Control="~/Controls/ShowDepartments/BaseJobOpeningsTableControl.ascx" %>
