<%@ Page Title="E-Wallet transfer" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="wallet_transfer.aspx.cs" Inherits="Dashboard.wallet_transfer" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>E-Wallet fund transfer</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Source account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:Panel ID="pnl_wallet" runat="server">
            <asp:MultiView ID="MultiView1" runat="server">
                <asp:View ID="View1" runat="server">
                    <asp:TextBox ID="txtprimaryid" runat="server"></asp:TextBox>
                    <table>
                        <tr><td>Available balance</td><td><asp:TextBox ID="txtAvailableBalance" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                        <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtAmount" ErrorMessage="Amount is required" Display="Dynamic"></asp:RequiredFieldValidator>
                            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtAmount" ValidationExpression="^\d+(\.\d{1,2})?$" ErrorMessage="Invalid amount" Display="Dynamic"></asp:RegularExpressionValidator></td></tr>
                        <tr><td>Destination account</td><td><asp:DropDownList ID="ddlDestinationIDNumber" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtDestinationIDNumber_TextChanged"></asp:DropDownList>
                            <asp:Label ID="lblMemberName" runat="server"></asp:Label></td></tr>
                        <tr><td>Remarks</td><td><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td></tr>
                    </table>
                    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                </asp:View>
                <asp:View ID="View2" runat="server">
                    <table>
                        <tr><td>Reference no.</td><td><asp:Label ID="lblConfirmReferenceNo" runat="server"></asp:Label></td></tr>
                        <tr><td>Transfer reference no.</td><td><asp:Label ID="lblTransferReferenceNo" runat="server"></asp:Label></td></tr>
                        <tr><td>Amount</td><td><asp:Label ID="lblConfirmAmount" runat="server"></asp:Label></td></tr>
                        <tr><td>Destination account</td><td><asp:Label ID="lblConfirmDestinationIDNnumber" runat="server"></asp:Label></td></tr>
                        <tr><td>Member name</td><td><asp:Label ID="lblConfirmDestinationMemName" runat="server"></asp:Label></td></tr>
                        <tr><td>Remarks</td><td><asp:Label ID="lblConfirmRemarks" runat="server"></asp:Label></td></tr>
                    </table>
                    <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" CausesValidation="false" />
                    <asp:Button ID="btnConfirm" runat="server" Text="Confirm" OnClick="btnConfirm_Click" />
                </asp:View>
                <asp:View ID="View3" runat="server">
                    <p><asp:Label ID="lblMessageSuccess" runat="server"></asp:Label></p>
                    <asp:Button ID="btnSubmit3" runat="server" Text="Back to e-wallet" OnClick="btnSubmit3_Click" CausesValidation="false" />
                    <asp:Button ID="btnSubmit4" runat="server" Text="New transfer" OnClick="btnSubmit4_Click" CausesValidation="false" />
                </asp:View>
            </asp:MultiView>
        </asp:Panel>
    </asp:Panel>
</asp:Content>
