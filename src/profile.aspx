<%@ Page Title="Profile" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="profile.aspx.cs" Inherits="Dashboard.profile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Profile</h2>
    <table>
        <tr><td>Name</td><td><asp:Label ID="lblname" runat="server"></asp:Label></td></tr>
        <tr><td>ID number</td><td><asp:Label ID="lblidno" runat="server"></asp:Label></td></tr>
        <tr><td>Package</td><td><asp:Label ID="lblpackage" runat="server"></asp:Label></td></tr>
        <tr><td>Birth date</td><td>
            <asp:TextBox ID="txtBirthdate" runat="server" ReadOnly="true"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="txtBirthDate_CalendarExtender" runat="server" TargetControlID="txtBirthdate" Format="M/d/yyyy" />
        </td></tr>
        <tr><td>Email address</td><td><asp:TextBox ID="txtemailadd" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Mobile number</td><td><asp:TextBox ID="txtmobileno" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtaddress" runat="server" ReadOnly="true" TextMode="MultiLine"></asp:TextBox></td></tr>
    </table>
</asp:Content>
