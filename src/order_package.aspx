<%@ Page Title="Order package" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="order_package.aspx.cs" Inherits="Dashboard.order_package" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Order package</h2>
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
                        <h3>Package</h3>
                        <table>
                            <tr><td>Order no.</td><td><asp:TextBox ID="txtRefno" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
                            <tr><td>Account type</td><td><asp:DropDownList ID="ddlacctype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlacctype_SelectedIndexChanged">
                                <asp:ListItem Value="NEW" Text="New member"></asp:ListItem>
                                <asp:ListItem Value="ADD" Text="Additional account"></asp:ListItem>
                            </asp:DropDownList></td></tr>
                            <tr><td>Package</td><td><asp:DropDownList ID="ddlpackage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlpackage_SelectedIndexChanged"></asp:DropDownList></td></tr>
                            <tr><td>Inclusion</td><td><asp:DropDownList ID="ddlpackageincl" runat="server" OnSelectedIndexChanged="ddlpackageincl_SelectedIndexChanged"></asp:DropDownList></td></tr>
                        </table>
                        <asp:TextBox ID="txtidno" runat="server" Visible="false"></asp:TextBox>
                        <p><asp:Label ID="lblcname" runat="server" Text="Customer Name"></asp:Label> <asp:Label ID="lblcnamesub" runat="server"></asp:Label></p>
                        <asp:Panel ID="pnl_memberinfo" runat="server">
                            <table>
                                <tr><td>First name</td><td><asp:TextBox ID="txtfname" runat="server"></asp:TextBox></td></tr>
                                <tr><td>Middle name</td><td><asp:TextBox ID="txtmname" runat="server"></asp:TextBox></td></tr>
                                <tr><td>Last name</td><td><asp:TextBox ID="txtlname" runat="server"></asp:TextBox></td></tr>
                            </table>
                        </asp:Panel>
                        <asp:Panel ID="pnl_payment" runat="server">
                            <h3>Proof of payment</h3>
                            <table>
                                <tr><td>Payment mode</td><td><asp:DropDownList ID="ddlPaymentMode" runat="server" OnSelectedIndexChanged="ddlPaymentMode_SelectedIndexChanged"></asp:DropDownList></td></tr>
                                <tr><td>Payment image</td><td><asp:FileUpload ID="FileUpload" runat="server" /> <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" /></td></tr>
                                <tr><td></td><td><asp:Image ID="img_payment" runat="server" Width="200" AlternateText="payment image" /></td></tr>
                                <tr><td>Transaction no.</td><td><asp:TextBox ID="txtTranno" runat="server"></asp:TextBox></td></tr>
                                <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server"></asp:TextBox></td></tr>
                            </table>
                            <asp:Button ID="btnAddPayment" runat="server" Text="Add payment" OnClick="btnAddPayment_Click" />
                            <asp:Label ID="lblTotAmt" runat="server"></asp:Label>
                        </asp:Panel>
                        <asp:Button ID="btnback" runat="server" Text="Back" OnClick="btnback_Click" />
                        <asp:Button ID="btnvv3" runat="server" Text="Next" OnClick="btnvv3_Click" />
                    </ContentTemplate>
                    <Triggers><asp:PostBackTrigger ControlID="btnUpload" /><asp:PostBackTrigger ControlID="btnvv3" /><asp:PostBackTrigger ControlID="btnback" /></Triggers>
                </asp:UpdatePanel>
            </asp:View>
            <asp:View ID="vv3" runat="server">
                <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                    <ContentTemplate>
                        <h3>Confirm order</h3>
                        <table>
                            <tr><td>Order no.</td><td><asp:Label ID="lblcrefno" runat="server"></asp:Label></td></tr>
                            <tr><td>Sold to</td><td><asp:Label ID="lblcSoldTo" runat="server"></asp:Label></td></tr>
                            <tr><td>Package</td><td><asp:Label ID="lblcpackage" runat="server"></asp:Label></td></tr>
                            <tr><td>Inclusion</td><td><asp:Label ID="lblcInclusion" runat="server"></asp:Label></td></tr>
                            <tr><td>Amount</td><td><asp:Label ID="lblpkageamt" runat="server"></asp:Label></td></tr>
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
