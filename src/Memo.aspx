<%@ Page Title="Memos" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="Memo.aspx.cs" Inherits="Dashboard.memo" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="pnl_header" runat="server">
        <asp:DropDownList ID="ddlmemotype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmemotype_SelectedIndexChanged">
            <asp:ListItem Value="0" Text="Memos"></asp:ListItem>
            <asp:ListItem Value="1" Text="Terms and Conditions"></asp:ListItem>
        </asp:DropDownList>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:MultiView ID="mv_memo" runat="server">
            <asp:View ID="mv1" runat="server">
                <asp:GridView ID="gv_memo" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_memo_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="autoid" HeaderText="#" />
                        <asp:BoundField DataField="memo_date" HeaderText="Date" DataFormatString="{0:d}" />
                        <asp:BoundField DataField="subject" HeaderText="Subject" />
                        <asp:TemplateField HeaderText="Memo">
                            <ItemTemplate>
                                <asp:Image ID="gv_img" runat="server" Width="200px" AlternateText="Memo" /><br />
                                <asp:HyperLink ID="hyp_memo" runat="server" Target="_blank" Text="Open"></asp:HyperLink>
                                <asp:Label ID="lblFilePath" runat="server" Visible="false"></asp:Label>
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:View>
            <asp:View ID="mv2" runat="server">
                <asp:TextBox ID="lbltac" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="20" Columns="100"></asp:TextBox>
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server"></asp:Panel>
</asp:Content>
