<%@ Page Title="Forgot password" Language="C#" MasterPageFile="~/Login.Master" AutoEventWireup="true" CodeBehind="forgotpassword.aspx.cs" Inherits="Dashboard.forgotpassword" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Forgot password</h2>
    <p><a href="index.aspx">Back to login</a></p>
</asp:Content>
