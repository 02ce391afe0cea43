<%@ Page Title="Sign up" Language="C#" MasterPageFile="~/signup1.Master" AutoEventWireup="true" CodeBehind="signup.aspx.cs" Inherits="Dashboard.signup" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sign up</h2>
    <p><asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label></p>
    <asp:Panel ID="pnl_activation_info" runat="server" GroupingText="Activation card">
        <table>
            <tr><td>Reference no.</td><td><asp:TextBox ID="txtReferenceNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Activation no.</td><td><asp:TextBox ID="txtActivationNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>PIN</td><td><asp:TextBox ID="txtPinNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Enterprise ID</td><td><asp:TextBox ID="txtIDNo" runat="server" AutoPostBack="true" OnTextChanged="txtIDNo_TextChanged"></asp:TextBox></td></tr>
            <tr><td>Primary ID</td><td><asp:TextBox ID="txtPrimaryID" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_sponsor_info" runat="server" GroupingText="Sponsor">
        <table>
            <tr><td>Sponsor ID</td><td><asp:TextBox ID="txtSponsorNo" runat="server" AutoPostBack="true" OnTextChanged="txtSponsorNo_TextChanged"></asp:TextBox></td></tr>
            <tr><td>Sponsor name</td><td><asp:TextBox ID="txtSponsorName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_upline_info" runat="server" GroupingText="Placement">
        <table>
            <tr><td>Binary group</td><td>
                <asp:DropDownList ID="ddlBinaryGroup" runat="server">
                    <asp:ListItem Value="0" Text="-- select --"></asp:ListItem>
                    <asp:ListItem Value="1" Text="Left (A)"></asp:ListItem>
                    <asp:ListItem Value="2" Text="Right (B)"></asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td>Upline ID</td><td><asp:TextBox ID="txtBinaryUplineNo" runat="server" AutoPostBack="true" OnTextChanged="txtBinaryUplineNo_TextChanged"></asp:TextBox></td></tr>
            <tr><td>Upline name</td><td><asp:TextBox ID="txtBinaryUplineName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_personal_info" runat="server" GroupingText="Personal information">
        <table>
            <tr><td>First name</td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Last name</td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Middle name</td><td><asp:TextBox ID="txtMiddleName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Birth date</td><td><asp:TextBox ID="txtbdate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="txtbdate_CalendarExtender" runat="server" TargetControlID="txtbdate" Format="M/d/yyyy" /></td></tr>
            <tr><td>Mobile no.</td><td>
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <asp:DropDownList ID="dllCountryCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dllCountryCode_SelectedIndexChanged"></asp:DropDownList>
                        <asp:TextBox ID="txtmobileno" runat="server" MaxLength="10"></asp:TextBox>
                    </ContentTemplate>
                </asp:UpdatePanel></td></tr>
            <tr><td>E-mail address</td><td><asp:TextBox ID="txtEmailAddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>Address</td><td><asp:TextBox ID="txtaddress" runat="server"></asp:TextBox></td></tr>
            <tr><td>User name</td><td><asp:TextBox ID="txtUserName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td>Confirm password</td><td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td></td><td><asp:CheckBox ID="chkAgreement" runat="server" Text="I agree to the terms and conditions" /></td></tr>
        </table>
    </asp:Panel>
    <asp:Panel ID="pnl_controlpanel" runat="server">
        <asp:Button ID="btnsubmit" runat="server" Text="Register" OnClick="btnRegister_Click2" />
    </asp:Panel>
</asp:Content>
