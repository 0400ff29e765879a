<%@ Application Language="C#" Inherits="SelraNia.Web.Views.Rich.Global" %>
