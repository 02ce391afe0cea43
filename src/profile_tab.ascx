<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="profile_tab.ascx.cs" Inherits="Dashboard.profile_tab" %>
<asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
    <ContentTemplate>
        <asp:Label ID="Label1" runat="server" Text="Profile"></asp:Label> |
        <asp:Label ID="Label2" runat="server" Text="Registration"></asp:Label>
        <asp:HiddenField ID="HiddenTab" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
