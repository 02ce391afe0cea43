<%@ Page Title="Products marked" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="products_marked.aspx.cs" Inherits="Dashboard.products_marked" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Products marked</h2>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:TextBox ID="txtIDNumber" runat="server"></asp:TextBox>
        <asp:Label ID="lblUserName" runat="server"></asp:Label>
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        <asp:MultiView ID="MultiView1" runat="server">
            <asp:View ID="View1" runat="server">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="autoid" HeaderText="#" />
                        <asp:BoundField DataField="trandate" HeaderText="Date" DataFormatString="{0:d}" />
                        <asp:BoundField DataField="refno" HeaderText="Reference no." />
                        <asp:BoundField DataField="itmcod" HeaderText="Item code" />
                        <asp:BoundField DataField="partic" HeaderText="Product" />
                        <asp:BoundField DataField="qty_in" HeaderText="Qty in" />
                        <asp:BoundField DataField="qty_out" HeaderText="Qty out" />
                        <asp:BoundField DataField="memname" HeaderText="Receiver" />
                        <asp:BoundField DataField="status_desc" HeaderText="Status" />
                    </Columns>
                </asp:GridView>
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
</asp:Content>
