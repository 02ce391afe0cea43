<%@ Page Title="ISC report" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="isc_report.aspx.cs" Inherits="Dashboard.isc_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>ISC report</h2>
</asp:Content>
