<%@ Page Title="My products" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="products_list.aspx.cs" Inherits="Dashboard.product_list" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>My products</h2>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:TextBox ID="txtIDNumber" runat="server"></asp:TextBox>
        User: <asp:Label ID="lblUserName" runat="server"></asp:Label>
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        <asp:MultiView ID="MultiView1" runat="server">
            <asp:View ID="View1" runat="server">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="autoid" HeaderText="#" />
                        <asp:BoundField DataField="itmcod" HeaderText="Item code" />
                        <asp:BoundField DataField="partic" HeaderText="Product" />
                        <asp:BoundField DataField="qty" HeaderText="Available" />
                        <asp:TemplateField>
                            <ItemTemplate><asp:Button ID="Button1" runat="server" Text="Mark / transfer" Enabled='<%# Eval("stat") %>' OnClick="Button1_Click" /></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:View>
            <asp:View ID="View2" runat="server">
                <table>
                    <tr><td>Item code</td><td><asp:Label ID="lblSeletecItemCode" runat="server"></asp:Label></td></tr>
                    <tr><td>Product</td><td><asp:Label ID="lblSelectedProductName" runat="server"></asp:Label></td></tr>
                    <tr><td>Available</td><td><asp:Label ID="lblAvailableQty" runat="server"></asp:Label></td></tr>
                    <tr><td>Quantity</td><td><asp:TextBox ID="txtQty" runat="server"></asp:TextBox></td></tr>
                    <tr><td>Option</td><td>
                        <asp:DropDownList ID="ddlMarkingOptions" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMarkingOptions_SelectedIndexChanged">
                            <asp:ListItem Value="1" Text="Marked for own use"></asp:ListItem>
                            <asp:ListItem Value="2" Text="Transferred to member"></asp:ListItem>
                        </asp:DropDownList></td></tr>
                </table>
                <asp:Panel ID="Panel1" runat="server">
                    <asp:Label ID="lblMsg2" runat="server"></asp:Label>
                    Destination ID number: <asp:TextBox ID="txtDestinationIDNumber" runat="server" AutoPostBack="true" OnTextChanged="txtDestinationIDNumber_TextChanged"></asp:TextBox>
                    <asp:Label ID="lblMemberName" runat="server"></asp:Label>
                </asp:Panel>
                <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
            </asp:View>
            <asp:View ID="View3" runat="server">
                <p>Confirm this marking?</p>
                <asp:Button ID="btnEdit" runat="server" Text="Edit" OnClick="btnEdit_Click" />
                <asp:Button ID="btnConfirm" runat="server" Text="Confirm" OnClick="btnConfirm_Click" />
            </asp:View>
            <asp:View ID="View4" runat="server">
                <p>Saved. Reference no.: <asp:Label ID="lblReferenceNo" runat="server"></asp:Label></p>
                <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
</asp:Content>
