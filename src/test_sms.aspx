<%@ Page Title="SMS test" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="test_sms.aspx.cs" Inherits="Dashboard.test_sms" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>SMS test</h2>
    <asp:Button ID="Button1" runat="server" Text="Send test SMS" OnClick="Button1_Click" />
    Result: <asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>
</asp:Content>
