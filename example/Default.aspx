<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>jQueryWebControls example</title>
</head>
<body>
    <form id="form1" runat="server">
        <jq:jQueryScriptManager ID="Manager" runat="server" />
        <h1>jQueryWebControls</h1>
        <ui:DateTextBox ID="Date" runat="server" />
        <ui:Slider ID="Simple" runat="server" Minimum="0" Maximum="100" Value="40" />
    </form>
</body>
</html>
