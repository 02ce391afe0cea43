<%@ Page Title="Unilevel report" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="uni_report.aspx.cs" Inherits="Dashboard.uni_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Unilevel override</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Period: <asp:DropDownList ID="ddlPeriodCovered" runat="server" OnSelectedIndexChanged="ddlPeriodCovered_SelectedIndexChanged"></asp:DropDownList>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_unilevelhst" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="gv_unilevelhst_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="trandate" HeaderText="Date" />
                <asp:BoundField DataField="levelno" HeaderText="Level" />
                <asp:BoundField DataField="rollupno" HeaderText="Roll-up" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="partic" HeaderText="Item" />
                <asp:BoundField DataField="baseval" HeaderText="Base value" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="qty" HeaderText="Qty" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="comm_rate" HeaderText="Rate" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="override" HeaderText="Override" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
