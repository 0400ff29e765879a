<%@ WebService Language="C#" Class="SelraNia.Web.Views.Rich.LocalWebService.Services" %>
