<%@ Page Title="Order products (beta)" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="beta_order_product.aspx.cs" Inherits="Dashboard.beta_order_product" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Order products (beta)</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <asp:UpdatePanel ID="UpdatePanelMsg" runat="server"><ContentTemplate>
            <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        </ContentTemplate></asp:UpdatePanel>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:MultiView ID="MultiView" runat="server">
            <asp:View ID="vv1" runat="server">
                <asp:UpdatePanel ID="UpdatePanel0" runat="server">
                    <ContentTemplate>
                        <h3>Pick-up branch</h3>
                        <table>
                            <tr><td>Branch</td><td><asp:DropDownList ID="ddlocation" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlocation_SelectedIndexChanged"></asp:DropDownList></td></tr>
                            <tr><td>E-mail</td><td><asp:Label ID="lblemail" runat="server"></asp:Label></td></tr>
                            <tr><td>Contact no.</td><td><asp:Label ID="lblconno" runat="server"></asp:Label></td></tr>
                            <tr><td>Country</td><td><asp:Label ID="lblcountry" runat="server"></asp:Label></td></tr>
                            <tr><td>Province</td><td><asp:Label ID="lblprovince" runat="server"></asp:Label></td></tr>
                            <tr><td>City</td><td><asp:Label ID="lblcity" runat="server"></asp:Label></td></tr>
                            <tr><td>Barangay</td><td><asp:Label ID="lblbrgy" runat="server"></asp:Label></td></tr>
                            <tr><td>Address</td><td><asp:Label ID="lbladdress" runat="server"></asp:Label></td></tr>
                        </table>
                        <asp:Button ID="btnvv2" runat="server" Text="Next" OnClick="btnvv2_Click" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnvv2" /></Triggers>
                </asp:UpdatePanel>
            </asp:View>
            <asp:View ID="vv2" runat="server">
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <h3>Items</h3>
                        <table>
                            <tr><td>Order no.</td><td><asp:Label ID="txtrefno" runat="server"></asp:Label></td></tr>
                            <tr><td>Item</td><td><asp:DropDownList ID="ddlItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItem_SelectedIndexChanged"></asp:DropDownList></td></tr>
                            <tr><td>Price</td><td><asp:TextBox ID="txtItemPrice" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                            <tr><td>PPV</td><td><asp:TextBox ID="txtPPVProducts" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                            <tr><td>Quantity</td><td><asp:DropDownList ID="ddlqty" runat="server"></asp:DropDownList>
                                <asp:Button ID="btnAddItem" runat="server" Text="Add" Enabled="false" OnClick="btnAddItem_Click" /></td></tr>
                        </table>
                        <asp:Label ID="lblcname" runat="server"></asp:Label> <asp:Label ID="lblcnamesub" runat="server"></asp:Label>
                        <asp:Panel ID="pnl_item_list" runat="server">
                            <asp:GridView ID="gv_itemlist" runat="server" AutoGenerateColumns="false" ShowFooter="true" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                                <Columns>
                                    <asp:TemplateField><ItemTemplate><asp:Button ID="btnRemove" runat="server" Text="Remove" CommandName="Select" CommandArgument="<%# Container.DataItemIndex %>" /></ItemTemplate></asp:TemplateField>
                                    <asp:BoundField DataField="itmcod" HeaderText="Code" />
                                    <asp:BoundField DataField="partic" HeaderText="Item" />
                                    <asp:BoundField DataField="selpri" HeaderText="Price" />
                                    <asp:BoundField DataField="qty" HeaderText="Qty" />
                                    <asp:BoundField DataField="totpri" HeaderText="Total" />
                                </Columns>
                            </asp:GridView>
                        </asp:Panel>
                        <asp:Panel ID="pnl_payment" runat="server"></asp:Panel>
                        <asp:Button ID="btnback" runat="server" Text="Back" OnClick="btnback_Click" />
                        <asp:Button ID="btnvv3" runat="server" Text="Next" OnClick="btnvv3_Click" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnvv3" /><asp:PostBackTrigger ControlID="btnback" /></Triggers>
                </asp:UpdatePanel>
            </asp:View>
            <asp:View ID="vv3" runat="server">
                <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                    <ContentTemplate>
                        <h3>Confirm order</h3>
                        <table>
                            <tr><td>Order no.</td><td><asp:Label ID="lblcrefno" runat="server"></asp:Label></td></tr>
                            <tr><td>ID number</td><td><asp:Label ID="lblcIDNumber" runat="server"></asp:Label></td></tr>
                            <tr><td>Sold to</td><td><asp:Label ID="lblcSoldTo" runat="server"></asp:Label></td></tr>
                        </table>
                        <asp:GridView ID="gv_order_summary" runat="server" AutoGenerateColumns="false">
                            <Columns>
                                <asp:BoundField DataField="itmcod" HeaderText="Code" />
                                <asp:BoundField DataField="partic" HeaderText="Item" />
                                <asp:BoundField DataField="selpri" HeaderText="Price" />
                                <asp:BoundField DataField="qty" HeaderText="Qty" />
                                <asp:BoundField DataField="totpri" HeaderText="Total" />
                            </Columns>
                        </asp:GridView>
                        <table>
                            <tr><td><asp:Label ID="label3" runat="server" Text="Gross amount"></asp:Label></td><td><asp:Label ID="lblgrossamt" runat="server"></asp:Label></td></tr>
                            <tr><td><asp:Label ID="label5" runat="server" Text="Withholding tax"></asp:Label></td><td><asp:Label ID="lblwTax" runat="server"></asp:Label></td></tr>
                            <tr><td><asp:Label ID="label1" runat="server" Text="Total"></asp:Label></td><td><asp:Label ID="lbltotal" runat="server"></asp:Label></td></tr>
                        </table>
                        <table>
                            <tr><td>Branch</td><td><asp:Label ID="lblcBranch" runat="server"></asp:Label></td></tr>
                            <tr><td>E-mail</td><td><asp:Label ID="lblcEmail" runat="server"></asp:Label></td></tr>
                            <tr><td>Contact no.</td><td><asp:Label ID="lblcContactNo" runat="server"></asp:Label></td></tr>
                            <tr><td>Country</td><td><asp:Label ID="lblcCountry" runat="server"></asp:Label></td></tr>
                            <tr><td>Province</td><td><asp:Label ID="lblcProvince" runat="server"></asp:Label></td></tr>
                            <tr><td>City</td><td><asp:Label ID="lblcCity" runat="server"></asp:Label></td></tr>
                            <tr><td>Barangay</td><td><asp:Label ID="lblcBrgy" runat="server"></asp:Label></td></tr>
                            <tr><td>Address</td><td><asp:Label ID="lblcAddress" runat="server"></asp:Label></td></tr>
                        </table>
                        <asp:Button ID="btnvv4" runat="server" Text="Back" OnClick="btnvv4_Click" />
                        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                        <asp:Button ID="btnnewtrans" runat="server" Text="New transaction" Enabled="false" OnClick="btnnewtrans_Click" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnvv4" /><asp:PostBackTrigger ControlID="btnnewtrans" /></Triggers>
                </asp:UpdatePanel>
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
