<%@ Page Title="Group sales commission" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="gsc_report.aspx.cs" Inherits="Dashboard.gsc_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Group sales (pairing) commission</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Week: <asp:DropDownList ID="ddlPeriodCovered" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPeriodCovered_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_commission" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="svrdate" HeaderText="Date" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="member_idno" HeaderText="Member ID" />
                <asp:BoundField DataField="member_name" HeaderText="Member name" />
                <asp:BoundField DataField="pkagedesc" HeaderText="Package" />
                <asp:BoundField DataField="grp_a" HeaderText="Group A" />
                <asp:BoundField DataField="grp_b" HeaderText="Group B" />
                <asp:BoundField DataField="begbal_a" HeaderText="Beg. A" />
                <asp:BoundField DataField="begbal_b" HeaderText="Beg. B" />
                <asp:BoundField DataField="curbal_a" HeaderText="Cur. A" />
                <asp:BoundField DataField="curbal_b" HeaderText="Cur. B" />
                <asp:BoundField DataField="endbal_a" HeaderText="End A" />
                <asp:BoundField DataField="endbal_b" HeaderText="End B" />
                <asp:BoundField DataField="pairs" HeaderText="Pairs" />
                <asp:BoundField DataField="fifth" HeaderText="Fifth" />
                <asp:BoundField DataField="netpairs" HeaderText="Net pairs" />
                <asp:BoundField DataField="amt" HeaderText="Amount" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
