<%@ Page Title="Points report" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="pts_report.aspx.cs" Inherits="Dashboard.pts_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Renewal and product points</h2>
    <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
    <asp:Panel ID="pnl_main" runat="server">
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Show: <asp:DropDownList ID="ddloption" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddloption_SelectedIndexChanged">
            <asp:ListItem Value="0" Text="All points"></asp:ListItem>
            <asp:ListItem Value="1" Text="Renewal points"></asp:ListItem>
            <asp:ListItem Value="2" Text="Product points"></asp:ListItem>
        </asp:DropDownList>
        <table>
            <tr><td><asp:Label ID="label1" runat="server" Text="Renewal points"></asp:Label></td><td><asp:Label ID="lblrpts" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="label2" runat="server" Text="Product points"></asp:Label></td><td><asp:Label ID="lblppts" runat="server"></asp:Label></td></tr>
            <tr><td><asp:Label ID="label3" runat="server" Text="Total points"></asp:Label></td><td><asp:Label ID="totpts" runat="server"></asp:Label></td></tr>
        </table>
        <asp:GridView ID="gv_wallethistory" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_wallethistory_RowDataBound">
            <Columns>
                <asp:BoundField DataField="trandate" HeaderText="Date" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="trandesc" HeaderText="Description" />
                <asp:BoundField DataField="in_amt" HeaderText="Points in" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="out_amt" HeaderText="Points out" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="bal_amt" HeaderText="Balance" DataFormatString="{0:0}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
</asp:Content>
