<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelraNia.Web.Views.Rich.PrintableSubItemView" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Sub items</title>
</head>
<body id="Body1" runat="server">
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Literal ID="litTitle" runat="server" /></h3>
        <div onclick="window.print();" style="cursor: pointer;"><asp:Label ID="lblPrint" runat="server" /></div>
        <asp:HyperLink ID="hlSwitchToFlat" runat="server" />
        <asp:HyperLink ID="hlSwitchToHierarchy" runat="server" />
        <div id="divTreeList" runat="server">
            <dx:ASPxTreeList ID="treeListSubItems" runat="server" Width="100%" />
        </div>
        <dx:ASPxPopupControl ID="popupLoading" runat="server">
            <dx:PopupControlContentControl ID="PopupControlContentControl2" runat="server">
                <asp:Image ID="loadingImage" runat="server" ImageUrl="~/Images/SubItemView/Loading.gif" AlternateText="Loading" />
            </dx:PopupControlContentControl>
        </dx:ASPxPopupControl>
    </form>
</body>
</html>
