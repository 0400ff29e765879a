<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelraNia.Web.Views.Rich.LoadPage" %>
<!DOCTYPE html>
<html>
<head><title></title></head>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
