<%@ Page Title="My profile" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="myprofile.aspx.cs" Inherits="Dashboard.myprofile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>My profile</h2>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>

    <h3>Personal information</h3>
    <asp:Panel ID="pnl_personalinfo" runat="server">
        <asp:Label ID="lblpfMsg" runat="server"></asp:Label>
        <table>
            <tr><td>ID number</td><td><asp:Label ID="txtprimaryid" runat="server"></asp:Label></td></tr>
            <tr><td>Name</td><td><asp:Label ID="txtrecip" runat="server"></asp:Label></td></tr>
            <tr><td>Package</td><td><asp:Label ID="txtpackage" runat="server"></asp:Label></td></tr>
            <tr><td>Gender</td><td>
                <asp:DropDownList ID="ddlgender" runat="server">
                    <asp:ListItem Value="0" Text="Select Gender"></asp:ListItem>
                    <asp:ListItem Value="1" Text="Male"></asp:ListItem>
                    <asp:ListItem Value="2" Text="Female"></asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td>Civil status</td><td>
                <asp:DropDownList ID="ddlcivilstat" runat="server">
                    <asp:ListItem Value="0" Text="Select Civil Status"></asp:ListItem>
                    <asp:ListItem Value="1" Text="Single"></asp:ListItem>
                    <asp:ListItem Value="2" Text="Married"></asp:ListItem>
                    <asp:ListItem Value="3" Text="Widowed"></asp:ListItem>
                    <asp:ListItem Value="4" Text="Separated"></asp:ListItem>
                </asp:DropDownList></td></tr>
            <tr><td>Nationality</td><td><asp:DropDownList ID="ddlnationality" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Birth date</td><td>
                <asp:TextBox ID="txtbdate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="txtbdate_CalendarExtender" runat="server" TargetControlID="txtbdate" Format="MM/dd/yyyy" />
            </td></tr>
            <tr><td>Mobile number</td><td>
                <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                    <ContentTemplate>
                        <asp:DropDownList ID="dllCountryCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dllCountryCode_SelectedIndexChanged"></asp:DropDownList>
                        <asp:TextBox ID="txtmobileno" runat="server"></asp:TextBox>
                    </ContentTemplate>
                </asp:UpdatePanel>
            </td></tr>
            <tr><td>Email address</td><td><asp:TextBox ID="txtemailadd" runat="server"></asp:TextBox></td></tr>
            <tr><td>Emergency contact person</td><td><asp:TextBox ID="txtemcontactperson" runat="server"></asp:TextBox></td></tr>
            <tr><td>Emergency contact mobile</td><td><asp:TextBox ID="txtemmobileno" runat="server"></asp:TextBox></td></tr>
            <tr><td>Home address</td><td><asp:TextBox ID="txtaddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnUpdateProfile" runat="server" Text="Update profile" OnClick="btnUpdateProfile_Click" />
    </asp:Panel>

    <h3>Identification cards</h3>
    <asp:Panel ID="pnl_identification" runat="server">
        <asp:Label ID="lblmsgid" runat="server"></asp:Label>
        <table>
            <tr><td>ID type</td><td><asp:DropDownList ID="ddlidlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlidlist_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>ID number</td><td><asp:TextBox ID="txtidcnumber" runat="server"></asp:TextBox></td></tr>
            <tr><td>Name on ID</td><td><asp:TextBox ID="txtidcname" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Panel ID="pnl_card_image" runat="server" Visible="false">
            <asp:Image ID="img_idcfront" runat="server" Width="160" /><br />
            <asp:FileUpload ID="fileupload_idcfront" runat="server" />
            <asp:Button ID="btn_idcfrontupload" runat="server" Text="Upload front image" OnClick="btn_idcfrontupload_Click" />
        </asp:Panel>
        <asp:Button ID="btn_addidc" runat="server" Text="Add ID" OnClick="btn_addidc_Click" />
        <asp:GridView ID="gv_member_id" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_member_id_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:TemplateField HeaderText="Image">
                    <ItemTemplate>
                        <asp:HyperLink ID="hyp_idcfront" runat="server" Target="_blank"><asp:Image ID="gv_img_idcfront" runat="server" Width="80" /></asp:HyperLink>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="details" HeaderText="ID type" />
                <asp:BoundField DataField="id_number" HeaderText="ID number" />
                <asp:TemplateField HeaderText="File">
                    <ItemTemplate><asp:Label ID="lblFP_idcfront" runat="server"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="id_name" HeaderText="Name on ID" />
            </Columns>
        </asp:GridView>
    </asp:Panel>

    <h3>Bank accounts</h3>
    <asp:Panel ID="pnl_bank_details" runat="server">
        <asp:Label ID="lblbdmsg" runat="server"></asp:Label>
        <table>
            <tr><td>Bank</td><td><asp:DropDownList ID="ddlbanklist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbanklist_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Account number</td><td><asp:TextBox ID="txtaccountno" runat="server"></asp:TextBox></td></tr>
            <tr><td>Account name</td><td><asp:TextBox ID="txtaccountname" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Panel ID="pnl_bank_image" runat="server" Visible="false">
            <asp:Image ID="img_front" runat="server" Width="160" /><br />
            <asp:FileUpload ID="fileupload_front" runat="server" />
            <asp:Button ID="btn_uploadfront" runat="server" Text="Upload card image" OnClick="btn_uploadfront_Click" />
        </asp:Panel>
        <asp:Button ID="btnaddbank" runat="server" Text="Add bank account" OnClick="btnaddbank_Click" />
        <asp:GridView ID="gv_bank_list" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_bank_list_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:TemplateField HeaderText="Card image">
                    <ItemTemplate>
                        <asp:HyperLink ID="hyp_front" runat="server" Target="_blank"><asp:Image ID="gv_img_front" runat="server" Width="80" /></asp:HyperLink>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="bank" HeaderText="Bank" />
                <asp:BoundField DataField="bank_account_no" HeaderText="Account number" />
                <asp:TemplateField HeaderText="File">
                    <ItemTemplate><asp:Label ID="lblFP_front" runat="server"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="bank_account_name" HeaderText="Account name" />
            </Columns>
        </asp:GridView>
    </asp:Panel>

    <h3>Change password</h3>
    <asp:Label ID="lblpwMsg" runat="server"></asp:Label>
    <table>
        <tr><td>User name</td><td><asp:TextBox ID="txtusername" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Old password</td><td><asp:TextBox ID="txtoldpassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>New password</td><td><asp:TextBox ID="txtnewpassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>Confirm password</td><td><asp:TextBox ID="txtconfirmpassword" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <asp:Button ID="btnupdatepassword" runat="server" Text="Change password" OnClick="btnupdatepassword_Click" />
</asp:Content>
