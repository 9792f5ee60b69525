<%@ Page Language="C#" AutoEventWireup="true" Inherits="_default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Medical administration</title>
    <style>
        body { font-family: sans-serif; font-size: 14px; margin: 0; }
        .menu { float: left; width: 180px; margin: 0; padding: 12px; list-style: none; background: #eef2f5; min-height: 100vh; }
        .menu li { margin: 6px 0; }
        .screen { margin-left: 220px; padding: 12px; }
        table.list, table.form { border-collapse: collapse; margin: 8px 0; }
        table.list td, table.list th { border-bottom: 1px solid #ccc; padding: 4px 8px; text-align: left; }
        table.form td { padding: 3px 8px; }
        .result { background: #fff6d5; padding: 6px; margin: 6px 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <%-- Mono's MicrosoftAjax fails to load the validators' script in a partial update: the update panels post back whole --%>
        <asp:ScriptManager ID="smMain" runat="server" EnablePartialRendering="false" />
        <ul class="menu">
            <asp:Repeater ID="rptScreens" runat="server">
                <ItemTemplate><li><a href="/?screen=<%# ((string[])Container.DataItem)[0] %>"><%# ((string[])Container.DataItem)[1] %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <div class="screen">
            <asp:PlaceHolder ID="phScreen" runat="server" />
        </div>
    </form>
</body>
</html>
