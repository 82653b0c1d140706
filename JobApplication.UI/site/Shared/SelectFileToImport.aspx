<%@ Page Language="C#" Inherits="JobApplication.UI.SelectFileToImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Import</title>
</head>
<body>
  <form id="Form1" runat="server">
    <h2>Import into <asp:Literal ID="TableName" runat="server" /></h2>
    <p>A CSV file as the Export CSV button writes it: a header row of the column names, then a row a record.</p>
    <asp:FileUpload ID="ImportFile" runat="server" />
    <asp:Button ID="ImportButton" runat="server" Text="Import" OnClick="ImportButton_Click" />
  </form>
</body>
</html>
