<%@ Page Title="Product inventory" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="product_inventory.aspx.cs" Inherits="Dashboard.product_inventory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Product inventory</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Account: <asp:DropDownList ID="ddlaccounts" runat="server" OnSelectedIndexChanged="ddlaccounts_SelectedIndexChanged"></asp:DropDownList>
        Show: <asp:DropDownList ID="ddloption" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddloption_SelectedIndexChanged">
            <asp:ListItem Value="0" Text="Select..."></asp:ListItem>
            <asp:ListItem Value="1" Text="All dates"></asp:ListItem>
            <asp:ListItem Value="2" Text="Date range"></asp:ListItem>
        </asp:DropDownList>
        <asp:Panel ID="pnl_dateranged" runat="server" Visible="false">
            From: <asp:TextBox ID="txtFrom" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="txtFrom_CalendarExtender" runat="server" TargetControlID="txtFrom" Format="M/d/yyyy" />
            To: <asp:TextBox ID="txtTo" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="txtTo_CalendarExtender" runat="server" TargetControlID="txtTo" Format="M/d/yyyy" />
        </asp:Panel>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_productlist" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_productlist_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="trandate" HeaderText="Date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="partic" HeaderText="Product" />
                <asp:BoundField DataField="selpri" HeaderText="Price" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="qty" HeaderText="Qty" ItemStyle-HorizontalAlign="Right" />
                <asp:BoundField DataField="netamt" HeaderText="Amount" DataFormatString="{0:N}" ItemStyle-HorizontalAlign="Right" />
            </Columns>
        </asp:GridView>
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
