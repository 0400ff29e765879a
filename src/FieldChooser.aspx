<%@ Page Language="C#" AutoEventWireup="true" Inherits="SelraNia.Web.Views.Rich.FieldChooser" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Columns</title>
    <script type="text/javascript">
        function list(id) { return document.getElementById(id); }

        function selectedOption(id) {
            var box = list(id);
            return box.selectedIndex < 0 ? null : box.options[box.selectedIndex];
        }

        function addField() {
            var option = selectedOption('lstAvailableFields');
            if (option) list('lstShowFields').appendChild(option);
        }

        // A custom expression is dropped; any other field goes back to the available ones.
        function removeField() {
            var option = selectedOption('lstShowFields');
            if (!option) return;
            if (option.value.indexOf('CustomExpression') == 0) option.parentNode.removeChild(option);
            else list('lstAvailableFields').appendChild(option);
        }

        function moveField(step) {
            var box = list('lstShowFields'), i = box.selectedIndex, j = i + step;
            if (i < 0 || j < 0 || j >= box.options.length) return;
            box.insertBefore(box.options[i], step < 0 ? box.options[j] : box.options[j].nextSibling);
        }

        function addCustomField() {
            var name = list('tbNewName').value.trim(), box = list('lstShowFields');
            if (!name) return;
            for (var i = 0; i < box.options.length; i++) {
                if (box.options[i].text.trim() == name) {
                    alert(strings["column_already_exists"]);
                    return;
                }
            }
            box.add(new Option(name, 'CustomExpression' + name));
            list('tbNewName').value = '';
        }
    </script>
</head>
<body id="pageBody" runat="server">
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="lblAvailableFields" runat="server" Text="Available columns" /></td>
                <td></td>
                <td><asp:Label ID="lblShowFields" runat="server" Text="Shown columns" /></td>
            </tr>
            <tr>
                <td><dx:ASPxListBox ID="lstAvailableFields" runat="server" Width="180px" /></td>
                <td>
                    <dx:ASPxButton ID="btnAdd" runat="server" Text="Add &gt;" OnClientClick="addField(); return false;" /><br />
                    <dx:ASPxButton ID="btnRemove" runat="server" Text="&lt; Remove" OnClientClick="removeField(); return false;" />
                </td>
                <td>
                    <asp:Panel ID="ShowFieldsPanel" runat="server">
                        <dx:ASPxListBox ID="lstShowFields" runat="server" Width="180px"
                            ondblclick="document.getElementById('HiddenRemoveButton').click();" />
                        <asp:Button ID="HiddenRemoveButton" runat="server" style="display: none;" OnClientClick="removeField(); return false;" />
                    </asp:Panel>
                </td>
                <td>
                    <dx:ASPxButton ID="btnMoveUp" runat="server" Text="Move up" OnClientClick="moveField(-1); return false;" /><br />
                    <dx:ASPxButton ID="btnMoveDown" runat="server" Text="Move down" OnClientClick="moveField(1); return false;" />
                </td>
            </tr>
        </table>
        <asp:Panel ID="NewColumnPanel" runat="server">
            <dx:ASPxLabel ID="lblName" runat="server" Text="Custom column:" />
            <dx:ASPxButtonEdit ID="tbNewName" runat="server" />
            <asp:Button ID="btnNewName" runat="server" Text="Add" OnClientClick="addCustomField(); return false;" />
        </asp:Panel>
        <dx:ASPxButton ID="btnOK" runat="server" Text="OK" OnClick="btnOK_Click" />
        <dx:ASPxButton ID="btnCancel" runat="server" Text="Cancel" OnClientClick="parent.popupFieldChooser.Hide(); return false;" />
    </form>
</body>
</html>
