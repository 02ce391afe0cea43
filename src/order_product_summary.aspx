<%@ Page Title="Order summary" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="order_product_summary.aspx.cs" Inherits="Dashboard.order_product_summary" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Order summary</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Status: <asp:DropDownList ID="ddlstatus" runat="server" OnSelectedIndexChanged="ddlstatus_SelectedIndexChanged"></asp:DropDownList>
        <asp:Button ID="btnSubmit" runat="server" Text="Show" OnClick="btnSubmit_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_orders" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_orders_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="dateorder" HeaderText="Date" />
                <asp:BoundField DataField="refno" HeaderText="Order no." />
                <asp:BoundField DataField="status" HeaderText="Status" />
                <asp:BoundField DataField="totamt" HeaderText="Amount" />
                <asp:TemplateField>
                    <ItemTemplate><asp:Button ID="btnDetails" runat="server" Text="Details" OnClick="btnDetails_Click1" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:Button ID="btnPopUp" runat="server" Text="Details" style="display:none" />
        <asp:Panel ID="Panel2" runat="server">
            <h3>Order <asp:Label ID="lblSelectedRefNo" runat="server"></asp:Label></h3>
            <asp:Label ID="lblSelectedSource" runat="server"></asp:Label> <asp:Label ID="lblSelectedIDNo" runat="server"></asp:Label>
            <asp:GridView ID="gv_ordereditems" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_ordereditems_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="autoid" HeaderText="#" />
                    <asp:BoundField DataField="partic" HeaderText="Item" />
                    <asp:BoundField DataField="selpri" HeaderText="Price" />
                    <asp:BoundField DataField="qty" HeaderText="Qty" />
                    <asp:BoundField DataField="totamt" HeaderText="Amount" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnClose" runat="server" Text="Close" />
        </asp:Panel>
        <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender1" runat="server" TargetControlID="btnPopUp" PopupControlID="Panel2" CancelControlID="btnClose" />
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server">
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
