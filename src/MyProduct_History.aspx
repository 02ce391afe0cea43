<%@ Page Title="Product history" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="MyProduct_History.aspx.cs" Inherits="Dashboard.myproduct_history" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="pnl_header" runat="server"><h2>Product history</h2><asp:Label ID="lblMsg" runat="server"></asp:Label></asp:Panel>
    <asp:Panel ID="pnl_main" runat="server"></asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
