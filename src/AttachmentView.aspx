<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelraNia.Web.Views.Rich.AttachmentView" %>
<!DOCTYPE html>
<html>
<head>
    <title>Attachments</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="divTop" runat="server">
            <div id="divHeader" runat="server">
                <asp:HyperLink ID="hlPrintableVersion" runat="server" Target="_blank" />
                <div id="divPrint" runat="server" onclick="window.print();" style="cursor: pointer;">
                    <asp:Label ID="lblPrint" runat="server" />
                </div>
            </div>
            <div id="divTable" runat="server">
                <dx:ASPxGridView ID="gridControl" runat="server" Width="100%" />
            </div>
        </div>
    </form>
</body>
</html>
