<%@ Page Title="Genealogy" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="genealogy.aspx.cs" Inherits="Dashboard.genealogy" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Genealogy</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label><br />
        Account: <asp:DropDownList ID="ddlAccountToView" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAccountToView_SelectedIndexChanged"></asp:DropDownList>
        Find ID number: <asp:TextBox ID="txtFindIDNumber" runat="server"></asp:TextBox>
        <asp:Button ID="btnfindmember" runat="server" Text="Find" OnClick="btnfindmember_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:Panel ID="pnl_extreme_encoding" runat="server">
            <asp:Button ID="btn_extremeleft" runat="server" Text="Extreme left" OnClick="btn_extremeleft_Click" />
            <asp:Label ID="lblleftext" runat="server"></asp:Label>
            <asp:Button ID="btn_extremeright" runat="server" Text="Extreme right" OnClick="btn_extremeright_Click" />
            <asp:Label ID="lblrighttext" runat="server"></asp:Label>
        </asp:Panel>
        <table width="100%">
            <tr><td align="center">
                <asp:Image ID="imgCenter" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                <asp:Button ID="lblCenterIDNo" runat="server" /><br />
                <asp:Label ID="lblCenterName" runat="server"></asp:Label><br />
                <asp:Label ID="lblCenterPackage" runat="server"></asp:Label><br />
                <asp:Label ID="lblCenterPaydate" runat="server"></asp:Label><br />
                <asp:Label ID="lblCenterDownline" runat="server"></asp:Label>
            </td></tr>
        </table>
        <table width="100%">
            <tr align="center">
                <td>
                    <asp:Image ID="imgLeft1" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                    <asp:Button ID="lblLeft1IDNo" runat="server" OnClick="lblLeft1IDNo_Click" /><br />
                    <asp:Label ID="lblLeft1Name" runat="server"></asp:Label><br />
                    <asp:Label ID="lblLeft1Package" runat="server"></asp:Label><br />
                    <asp:Label ID="lblLeft1Paydate" runat="server"></asp:Label><br />
                    <asp:Label ID="lblLeft1Downline" runat="server"></asp:Label><br />
                    <asp:Button ID="btnLeft1" runat="server" Text="Sign up" OnClick="btnLeft1_Click" />
                    <asp:Button ID="btnLeft1Add" runat="server" Text="Add account" OnClick="btnLeft1Add_Click" />
                </td>
                <td>
                    <asp:Image ID="imgRight1" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                    <asp:Button ID="lblRight1IDNo" runat="server" OnClick="lblRight1IDNo_Click" /><br />
                    <asp:Label ID="lblRight1Name" runat="server"></asp:Label><br />
                    <asp:Label ID="lblRight1Package" runat="server"></asp:Label><br />
                    <asp:Label ID="lblRight1Paydate" runat="server"></asp:Label><br />
                    <asp:Label ID="lblRight1Downline" runat="server"></asp:Label><br />
                    <asp:Button ID="btnRight1" runat="server" Text="Sign up" OnClick="btnRight1_Click" />
                    <asp:Button ID="btnRight1Add" runat="server" Text="Add account" OnClick="btnRight1Add_Click" />
                </td>
            </tr>
        </table>
        <asp:Panel ID="pnl_otherheads" runat="server">
            <table width="100%">
                <tr align="center">
                    <td>
                        <asp:Image ID="imgLeft2" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft2IDNo" runat="server" OnClick="lblLeft2IDNo_Click" /><br />
                        <asp:Label ID="lblLeft2Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft2Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft2Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft2Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft2" runat="server" Text="Sign up" OnClick="btnLeft2_Click" />
                        <asp:Button ID="btnLeft2Add" runat="server" Text="Add account" OnClick="btnLeft2Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgLeft3" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft3IDNo" runat="server" OnClick="lblLeft3IDNo_Click" /><br />
                        <asp:Label ID="lblLeft3Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft3Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft3Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft3Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft3" runat="server" Text="Sign up" OnClick="btnLeft3_Click" />
                        <asp:Button ID="btnLeft3Add" runat="server" Text="Add account" OnClick="btnLeft3Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight2" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight2IDNo" runat="server" OnClick="lblRight2IDNo_Click" /><br />
                        <asp:Label ID="lblRight2Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight2Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight2Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight2Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight2" runat="server" Text="Sign up" OnClick="btnRight2_Click" />
                        <asp:Button ID="btnRight2Add" runat="server" Text="Add account" OnClick="btnRight2Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight3" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight3IDNo" runat="server" OnClick="lblRight3IDNo_Click" /><br />
                        <asp:Label ID="lblRight3Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight3Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight3Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight3Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight3" runat="server" Text="Sign up" OnClick="btnRight3_Click" />
                        <asp:Button ID="btnRight3Add" runat="server" Text="Add account" OnClick="btnRight3Add_Click" />
                    </td>
                </tr>
                <tr align="center">
                    <td>
                        <asp:Image ID="imgLeft4" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft4IDNo" runat="server" OnClick="lblLeft4IDNo_Click" /><br />
                        <asp:Label ID="lblLeft4Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft4Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft4Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft4Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft4" runat="server" Text="Sign up" OnClick="btnLeft4_Click" />
                        <asp:Button ID="btnLeft4Add" runat="server" Text="Add account" OnClick="btnLeft4Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgLeft5" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft5IDNo" runat="server" OnClick="lblLeft5IDNo_Click" /><br />
                        <asp:Label ID="lblLeft5Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft5Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft5Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft5Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft5" runat="server" Text="Sign up" OnClick="btnLeft5_Click" />
                        <asp:Button ID="btnLeft5Add" runat="server" Text="Add account" OnClick="btnLeft5Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgLeft6" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft6IDNo" runat="server" OnClick="lblLeft6IDNo_Click" /><br />
                        <asp:Label ID="lblLeft6Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft6Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft6Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft6Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft6" runat="server" Text="Sign up" OnClick="btnLeft6_Click" />
                        <asp:Button ID="btnLeft6Add" runat="server" Text="Add account" OnClick="btnLeft6Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgLeft7" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblLeft7IDNo" runat="server" OnClick="lblLeft7IDNo_Click" /><br />
                        <asp:Label ID="lblLeft7Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft7Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft7Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblLeft7Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnLeft7" runat="server" Text="Sign up" OnClick="btnLeft7_Click" />
                        <asp:Button ID="btnLeft7Add" runat="server" Text="Add account" OnClick="btnLeft7Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight4" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight4IDNo" runat="server" OnClick="lblRight4IDNo_Click" /><br />
                        <asp:Label ID="lblRight4Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight4Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight4Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight4Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight4" runat="server" Text="Sign up" OnClick="btnRight4_Click" />
                        <asp:Button ID="btnRight4Add" runat="server" Text="Add account" OnClick="btnRight4Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight5" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight5IDNo" runat="server" OnClick="lblRight5IDNo_Click" /><br />
                        <asp:Label ID="lblRight5Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight5Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight5Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight5Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight5" runat="server" Text="Sign up" OnClick="btnRight5_Click" />
                        <asp:Button ID="btnRight5Add" runat="server" Text="Add account" OnClick="btnRight5Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight6" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight6IDNo" runat="server" OnClick="lblRight6IDNo_Click" /><br />
                        <asp:Label ID="lblRight6Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight6Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight6Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight6Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight6" runat="server" Text="Sign up" OnClick="btnRight6_Click" />
                        <asp:Button ID="btnRight6Add" runat="server" Text="Add account" OnClick="btnRight6Add_Click" />
                    </td>
                    <td>
                        <asp:Image ID="imgRight7" runat="server" ImageUrl="~/images/genea_icon.png" /><br />
                        <asp:Button ID="lblRight7IDNo" runat="server" OnClick="lblRight7IDNo_Click" /><br />
                        <asp:Label ID="lblRight7Name" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight7Package" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight7Paydate" runat="server"></asp:Label><br />
                        <asp:Label ID="lblRight7Downline" runat="server"></asp:Label><br />
                        <asp:Button ID="btnRight7" runat="server" Text="Sign up" OnClick="btnRight7_Click" />
                        <asp:Button ID="btnRight7Add" runat="server" Text="Add account" OnClick="btnRight7Add_Click" />
                    </td>
                </tr>
            </table>
        </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server">
        <asp:TextBox ID="txtPrimaryID" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
