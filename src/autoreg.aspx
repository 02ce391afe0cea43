<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="autoreg.aspx.cs" Inherits="Dashboard.autoreg" %>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <title>Auto registration</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            <asp:Button ID="Button1" runat="server" Text="Run registration" OnClick="Button1_Click" />
        </div>
    </form>
</body>
</html>
