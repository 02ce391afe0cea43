<%@ Page Title="Login" Language="C#" MasterPageFile="~/Login.Master" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="Dashboard.index" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><%= cCompanyTitle %></h2>
    <table>
        <tr><td>User name</td><td><asp:TextBox ID="txtusername" runat="server"></asp:TextBox></td></tr>
        <tr><td>Password</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td></td><td>
            <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
            <asp:Button ID="Button1" runat="server" Text="Clear" OnClick="Button1_Click" CausesValidation="false" />
        </td></tr>
    </table>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <p><a href="signup.aspx">Sign up</a> | <a href="forgotpassword.aspx">Forgot password</a></p>
</asp:Content>
