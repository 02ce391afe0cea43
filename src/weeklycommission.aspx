<%@ Page Title="Weekly commission" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="weeklycommission.aspx.cs" Inherits="Dashboard.weeklycommission" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Weekly commission</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Week: <asp:DropDownList ID="ddlPeriodCovered" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPeriodCovered_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_commission" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="trandate" HeaderText="Date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="member_idno" HeaderText="Member ID" />
                <asp:BoundField DataField="member_name" HeaderText="Member name" />
                <asp:BoundField DataField="commtype" HeaderText="Type" />
                <asp:BoundField DataField="dsc" HeaderText="Direct sales" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="gsc" HeaderText="Group sales" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="grosscomm" HeaderText="Gross" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="wtax" HeaderText="Tax" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="netcomm" HeaderText="Net" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
