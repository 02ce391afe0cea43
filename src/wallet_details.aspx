<%@ Page Title="E-Wallet statement" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="wallet_details.aspx.cs" Inherits="Dashboard.wallet_details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>E-Wallet statement</h2>
    <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
    <asp:Panel ID="pnl_main" runat="server">
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        <asp:GridView ID="gv_wallethistory" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_wallethistory_RowDataBound">
            <Columns>
                <asp:BoundField DataField="trandate" HeaderText="Date" />
                <asp:BoundField DataField="trandesc" HeaderText="Description" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="in_amt" HeaderText="In" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="out_amt" HeaderText="Out" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="wtax" HeaderText="Tax" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="pfee" HeaderText="Fee" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="nTotAmt" HeaderText="Net out" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="bal_amt" HeaderText="Balance" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
</asp:Content>
