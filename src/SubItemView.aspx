<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelraNia.Web.Views.Rich.SubItemView" %>
<!DOCTYPE html>
<html>
<head>
    <title>Sub items</title>
    <script type="text/javascript">
        // Fits the tree list's box to the window.
        function SetResolution(treeClientId, compact) {
            var box = document.getElementById(treeClientId).parentNode;
            box.style.height = (window.innerHeight - (compact ? 20 : 80)) + 'px';
            box.style.overflow = 'auto';
        }

        // Shows the subject and the preview of a document in the preview pane.
        function showPreview(docId) {
            popupLoading.Show();
            SelraNia.Web.Views.Rich.LocalWebService.Services.GetDocPreview(userID, docId, redirectUrl, webSource,
                function (result) {
                    popupLoading.Hide();
                    document.getElementById('tdSubject').innerText = result[0];
                    document.getElementById('divHTML').innerHTML = result[1];
                },
                function () { popupLoading.Hide(); });
        }

        // Run by the field chooser when its choice is saved.
        function FieldChooserEnded() {
            popupFieldChooser.Hide();
            window.location.reload();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
            <Services>
                <asp:ServiceReference Path="~/LocalWebService/Service1.asmx" />
            </Services>
        </asp:ScriptManager>
        <div id="divHeader" runat="server">
            <table id="tblContent" runat="server" style="width: 100%;">
                <tr runat="server">
                    <td runat="server"><h3><asp:Literal ID="litTitle" runat="server" /></h3></td>
                    <td id="linkCell" runat="server" align="right">
                        <asp:HyperLink ID="hlSwitchToFlat" runat="server" />
                        <asp:HyperLink ID="hlSwitchToHierarchy" runat="server" />
                        <asp:HyperLink ID="hlAddRemoveFields" runat="server" />
                        <asp:HyperLink ID="hlPrintableVersion" runat="server" Target="_blank" />
                    </td>
                </tr>
            </table>
        </div>
        <div id="divTable" runat="server">
            <dx:ASPxSplitter ID="ASPxSplitter1" runat="server" Width="100%">
                <dx:SplitterContentControl ID="SplitterContentControl1" runat="server">
                    <div id="divTreeList" runat="server">
                        <dx:ASPxTreeList ID="treeListSubItems" runat="server" Width="100%" />
                    </div>
                </dx:SplitterContentControl>
                <dx:SplitterContentControl ID="SplitterContentControl3" runat="server">
                    <table style="width: 100%;">
                        <tr><td id="tdSubject" runat="server" style="font-weight: bold;"></td></tr>
                        <tr><td id="tdHTML" runat="server"><div id="divHTML" runat="server"></div></td></tr>
                    </table>
                </dx:SplitterContentControl>
            </dx:ASPxSplitter>
        </div>
        <dx:ASPxPopupControl ID="popupFieldChooser" runat="server"
            style="position: fixed; top: 40px; left: 20%; width: 60%; height: 420px; background: #fff; border: 1px solid #888;" />
        <dx:ASPxPopupControl ID="popupLoading" runat="server" style="position: fixed; top: 45%; left: 45%;">
            <dx:PopupControlContentControl ID="PopupControlContentControl2" runat="server">
                <asp:Image ID="loadingImage" runat="server" ImageUrl="~/Images/SubItemView/Loading.gif" AlternateText="Loading" />
            </dx:PopupControlContentControl>
        </dx:ASPxPopupControl>
    </form>
</body>
</html>
