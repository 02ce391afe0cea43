<%@ Page Title="Direct sales commission" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="dsc_report.aspx.cs" Inherits="Dashboard.dsc_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Direct sales commission</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Week: <asp:DropDownList ID="ddlPeriodCovered" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPeriodCovered_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_commission" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="gv_commission_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="trandate" HeaderText="Date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="member_idno" HeaderText="Member ID" />
                <asp:BoundField DataField="member_name" HeaderText="Member name" />
                <asp:BoundField DataField="package" HeaderText="Package" />
                <asp:BoundField DataField="amt" HeaderText="Amount" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
