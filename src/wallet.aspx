<%@ Page Title="E-Wallet" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="wallet.aspx.cs" Inherits="Dashboard.wallet" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>E-Wallet encashment</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIDNumber_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:Panel ID="pnl_wallet" runat="server">
            <asp:MultiView ID="MultiView1" runat="server">
                <asp:View ID="View1" runat="server">
                    <table>
                        <tr><td>ID number</td><td><asp:TextBox ID="txtIDNumber" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                        <tr><td>Available balance</td><td><asp:TextBox ID="txtAvailableBalance" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                        <tr><td>Reference no.</td><td><asp:TextBox ID="txtReferenceNo" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                        <tr><td>Transaction type</td><td><asp:DropDownList ID="ddlTransactionType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTransactionType_SelectedIndexChanged"></asp:DropDownList></td></tr>
                    </table>
                    <asp:Panel ID="pnl_bank_details" runat="server" Visible="false">
                        <table>
                            <tr><td>Bank / mobile wallet</td><td><asp:DropDownList ID="ddlbanklist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbanklist_SelectedIndexChanged"></asp:DropDownList></td></tr>
                            <tr><td>Account no.</td><td><asp:Label ID="txtaccountno" runat="server"></asp:Label></td></tr>
                            <tr><td>Account name</td><td><asp:Label ID="txtaccountname" runat="server"></asp:Label></td></tr>
                        </table>
                    </asp:Panel>
                    <table>
                        <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server"></asp:TextBox>
                            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtAmount" ErrorMessage="Amount is required" Display="Dynamic"></asp:RequiredFieldValidator>
                            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtAmount" ValidationExpression="^\d+(\.\d{1,2})?$" ErrorMessage="Invalid amount" Display="Dynamic"></asp:RegularExpressionValidator></td></tr>
                    </table>
                    <asp:Panel ID="pnl_checklocation" runat="server">
                        Location to claim the cheque: <asp:DropDownList ID="ddlLocationToClaimCheck" runat="server"></asp:DropDownList>
                    </asp:Panel>
                    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                </asp:View>
                <asp:View ID="View2" runat="server">
                    <table>
                        <tr><td>Reference no.</td><td><asp:Label ID="lblConfirmReferenceNo" runat="server"></asp:Label></td></tr>
                        <tr><td>Account</td><td><asp:Label ID="lblConfirmSelectedAccount" runat="server"></asp:Label></td></tr>
                        <tr><td>Transaction type</td><td><asp:Label ID="lblConfirmTransactionType" runat="server"></asp:Label></td></tr>
                        <tr><td>Amount</td><td><asp:Label ID="lblConfirmAmount" runat="server"></asp:Label></td></tr>
                        <tr><td>Withholding tax</td><td><asp:Label ID="lblConfirmWTax" runat="server"></asp:Label></td></tr>
                        <tr><td>Processing fee</td><td><asp:Label ID="lblConfirmProcessingFee" runat="server"></asp:Label></td></tr>
                        <tr><td>Net amount</td><td><asp:Label ID="lblConfirmNetAmount" runat="server"></asp:Label></td></tr>
                    </table>
                    <asp:Panel ID="pnl_confirmchecklocation" runat="server">
                        Location to claim the cheque: <asp:Label ID="lblLocationToClaimCheck" runat="server"></asp:Label>
                    </asp:Panel>
                    <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" CausesValidation="false" />
                    <asp:Button ID="btnConfirm" runat="server" Text="Confirm" OnClick="btnConfirm_Click" />
                </asp:View>
            </asp:MultiView>
        </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
