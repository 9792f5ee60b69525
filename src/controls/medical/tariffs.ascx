<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_tariffs" %>
<asp:UpdatePanel ID="upTariffs" runat="server">
    <ContentTemplate>
        <h2>Tariff plans</h2>
        <asp:Panel ID="pnlTariffList" runat="server">
            <asp:LinkButton ID="btnNewTariff" runat="server" OnClick="btnNewTariff_Click" CausesValidation="false">new tariff plan</asp:LinkButton>
            <asp:Repeater ID="rptTariffs" runat="server">
                <HeaderTemplate><table class="list"><tr><th>code</th><th>name</th><th>claim active</th><th>in-hospital %</th><th>out-of-hospital %</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("claimActivated") %></td>
                        <td><%# Eval("iHPercent") %></td>
                        <td><%# Eval("oHPercent") %></td>
                        <td>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkEdit_Click" CausesValidation="false">edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkRemove" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkRemove_Click" CausesValidation="false">remove</asp:LinkButton>
                        </td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
        </asp:Panel>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
        <asp:Panel ID="pnlResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlTariffPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>code</td><td><input id="txtCode" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCode" ErrorMessage="the code is required" Text="*" /></td></tr>
                <tr><td>name</td><td><input id="txtName" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="the name is required" Text="*" /></td></tr>
                <tr><td>liability</td><td>
                    <asp:DropDownList ID="ddLiability" runat="server">
                        <asp:ListItem Value="0">patient</asp:ListItem>
                        <asp:ListItem Value="1">medical scheme</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>claim active</td><td><asp:CheckBox ID="chkClaimActive" runat="server" /></td></tr>
                <tr><td>in-hospital %</td><td><input id="txtIHPercent" runat="server" type="text" size="6" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtIHPercent" ErrorMessage="the in-hospital percentage is required" Text="*" /></td></tr>
                <tr><td>out-of-hospital %</td><td><input id="txtOHPercent" runat="server" type="text" size="6" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtOHPercent" ErrorMessage="the out-of-hospital percentage is required" Text="*" /></td></tr>
                <tr><td>notes</td><td><textarea id="txtNotes" runat="server" rows="3" cols="50"></textarea></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
