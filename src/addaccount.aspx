<%@ Page Title="Add account" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="addaccount.aspx.cs" Inherits="Dashboard.addaccount" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Add account</h2>
    <asp:Panel ID="pnl_msg" runat="server">
        <p><asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label></p>
    </asp:Panel>
    <table>
        <tr><td>Primary ID</td><td><asp:TextBox ID="txtprimaryid" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Placement (upline) ID</td><td><asp:TextBox ID="txtuplno" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Group</td><td><asp:TextBox ID="txtgrp" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
    </table>
    <asp:Panel ID="Panel1" runat="server" GroupingText="Sponsor">
        <table>
            <tr><td>Sponsor ID</td><td><asp:TextBox ID="txtspno" runat="server" AutoPostBack="true" OnTextChanged="txtspno_TextChanged"></asp:TextBox></td></tr>
            <tr><td>Sponsor name</td><td><asp:TextBox ID="txtspnoname" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server" GroupingText="Additional account card">
        <table>
            <tr><td>Reference no.</td><td><asp:TextBox ID="txtReferenceNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Activation no.</td><td><asp:TextBox ID="txtActivationNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>PIN</td><td><asp:TextBox ID="txtPinNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>ID number</td><td><asp:TextBox ID="txtIDNo" runat="server" AutoPostBack="true" OnTextChanged="txtIDNo_TextChanged"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:Button ID="btnsubmit" runat="server" Text="Add account" OnClick="btnRegister_Click2" />
    </asp:Panel>
</asp:Content>
