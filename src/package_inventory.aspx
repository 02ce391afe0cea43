<%@ Page Title="Package inventory" Language="C#" MasterPageFile="~/Main.Master" AutoEventWireup="true" CodeBehind="package_inventory.aspx.cs" Inherits="Dashboard.package_inventory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server"></asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h2>Package inventory</h2>
    <asp:Panel ID="pnl_header" runat="server">
        <p><asp:Label ID="lblMsg" runat="server"></asp:Label></p>
        Status: <asp:DropDownList ID="ddlstatus" runat="server" OnSelectedIndexChanged="ddlstatus_SelectedIndexChanged">
            <asp:ListItem Value="1" Text="All"></asp:ListItem>
            <asp:ListItem Value="2" Text="Unregistered"></asp:ListItem>
            <asp:ListItem Value="3" Text="Registered"></asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
    </asp:Panel>
    <asp:Panel ID="pnl_main" runat="server">
        <asp:GridView ID="gv_packagelist" runat="server" AutoGenerateColumns="false" OnRowDataBound="gv_packagelist_RowDataBound">
            <Columns>
                <asp:BoundField DataField="autoid" HeaderText="#" />
                <asp:BoundField DataField="ordate" HeaderText="Date" DataFormatString="{0:d}" />
                <asp:BoundField DataField="refno" HeaderText="Reference no." />
                <asp:BoundField DataField="activeno" HeaderText="Activation no." />
                <asp:BoundField DataField="pinno" HeaderText="PIN" />
                <asp:BoundField DataField="idno" HeaderText="ID number" />
                <asp:BoundField DataField="mem_name" HeaderText="Name" />
                <asp:BoundField DataField="status" HeaderText="Status" />
            </Columns>
        </asp:GridView>
        <asp:TextBox ID="txtprimaryid" runat="server" Visible="false"></asp:TextBox>
    </asp:Panel>
</asp:Content>
