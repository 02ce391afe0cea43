<%@ Page Title="Renewal report" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="renewal_report.aspx.cs" Inherits="Dashboard.renewal_report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Account renewals</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_renewal" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowDataBound="gv_renewal_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="renewal_date" HeaderText="Renewal date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="expire_date" HeaderText="Expiry date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="trandesc" HeaderText="Description" />
                <asp:BoundField DataField="package" HeaderText="Package" />
                <asp:BoundField DataField="amt" HeaderText="Amount" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
