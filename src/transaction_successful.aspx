<%@ Page Title="Transaction successful" Language="C#" MasterPageFile="~/signup1.Master" AutoEventWireup="true" CodeBehind="transaction_successful.aspx.cs" Inherits="Dashboard.transaction_successful" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lblMsg" runat="server"></asp:Label></h2>
    <asp:Button ID="btnback" runat="server" Text="Back" OnClick="btnback_Click" />
</asp:Content>
