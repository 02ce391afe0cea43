<%@ Page Title="Announcement" Language="C#" MasterPageFile="~/Announcement.Master" AutoEventWireup="true" CodeBehind="announcement.aspx.cs" Inherits="Dashboard.announcement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="pnl_header" runat="server">
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <h2><asp:Label ID="lbltitle" runat="server"></asp:Label></h2>
        <asp:Label ID="lblsubtitle" runat="server"></asp:Label>
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:MultiView ID="mv_memo" runat="server">
            <asp:View ID="mv1" runat="server">
                <div id="dv1" runat="server">
                    <asp:Panel ID="pnl_memo" runat="server">
                        <asp:Image ID="img_memo" runat="server" AlternateText="Memo" />
                    </asp:Panel>
                </div>
                <asp:Button ID="btnclose" runat="server" Text="Close" OnClick="btnclose_Click" />
            </asp:View>
            <asp:View ID="mv2" runat="server">
                <asp:TextBox ID="lbltac" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="20" Columns="100"></asp:TextBox>
                <br />
                <asp:Button ID="btnsubmit" runat="server" Text="I Agree" OnClick="btnsubmit_Click" />
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
    <asp:Panel ID="pnl_footer" runat="server" Visible="false">
        <asp:TextBox ID="txtprimaryid" runat="server"></asp:TextBox>
        <asp:TextBox ID="txtmemoid" runat="server"></asp:TextBox>
    </asp:Panel>
</asp:Content>
