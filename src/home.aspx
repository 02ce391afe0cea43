<%@ Page Title="Home" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="home.aspx.cs" Inherits="Dashboard.home" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Direct sales commission</td><td><asp:Label ID="lbldsccomm" runat="server"></asp:Label></td></tr>
        <tr><td>Group sales commission</td><td><asp:Label ID="lblgrpcomm" runat="server"></asp:Label></td></tr>
        <tr><td>Unilevel commission</td><td><asp:Label ID="lblunicomm" runat="server"></asp:Label></td></tr>
        <tr><td>Gross commission</td><td><asp:Label ID="lblgrosscomm" runat="server"></asp:Label></td></tr>
    </table>
    <asp:Panel ID="pnl_account" runat="server">
        <h3><asp:Label ID="Label2" runat="server" Text="My Accounts"></asp:Label></h3>
        <asp:Label ID="Label1" runat="server" Text="Orange: expires within 90 days. Red: expired within 90 days."></asp:Label>
        <asp:Label ID="Label3" runat="server" Text="Gray: expired over 90 days. Green: active."></asp:Label>
        <asp:GridView ID="gv_accounts" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="gv_accounts_RowDataBound">
            <Columns>
                <asp:BoundField DataField="idno" HeaderText="ID No." />
                <asp:BoundField DataField="recip" HeaderText="Name" />
                <asp:BoundField DataField="svrdate" HeaderText="Activated" />
                <asp:BoundField DataField="expdate" HeaderText="Expires" />
                <asp:TemplateField HeaderText="Points (left / right)">
                    <ItemTemplate><%# Eval("endbal_a") %> / <%# Eval("endbal_b") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="totalcomm" HeaderText="Total commission" DataFormatString="{0:N}" />
                <asp:BoundField DataField="wallet_renewal" HeaderText="Renewal wallet" />
                <asp:BoundField DataField="wallet_product" HeaderText="Product wallet" />
                <asp:BoundField DataField="wallet_bal" HeaderText="Wallet balance" DataFormatString="{0:N}" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <h3>Weekly commission</h3>
    <asp:DropDownList ID="ddlweeklycomm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlweeklycomm_SelectedIndexChanged"></asp:DropDownList>
    <asp:Panel ID="pnl_weeklycomm" runat="server">
        <asp:GridView ID="gv_weeklycomm" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_weeklycomm_RowDataBound">
            <Columns>
                <asp:BoundField DataField="coverage" HeaderText="Coverage" />
                <asp:BoundField DataField="idno" HeaderText="ID No." />
                <asp:BoundField DataField="dsc" HeaderText="DSC" DataFormatString="{0:N}" />
                <asp:BoundField DataField="gsc" HeaderText="GSC" DataFormatString="{0:N}" />
                <asp:BoundField DataField="grosscomm" HeaderText="Gross" DataFormatString="{0:N}" />
                <asp:BoundField DataField="wtax" HeaderText="Tax" DataFormatString="{0:N}" />
                <asp:BoundField DataField="netcomm" HeaderText="Net" DataFormatString="{0:N}" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
</asp:Content>
