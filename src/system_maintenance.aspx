<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="system_maintenance.aspx.cs" Inherits="Dashboard.system_maintenance" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>System maintenance</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>System maintenance</h2>
        <p>The member dashboard is under maintenance. Please come back later.</p>
        <p><a href="index.aspx">Back to login</a></p>
    </form>
</body>
</html>
