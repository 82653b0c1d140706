<%@ Page Language="C#" Inherits="JobApplication.UI.ExportFieldValue" %>
