<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_practiceExtras" %>
<asp:UpdatePanel ID="upPracticeExtras" runat="server">
    <ContentTemplate>
        <h2>Practice extras</h2>
        <asp:Panel ID="pnlPracticeExtrasList" runat="server">
            <asp:LinkButton ID="btnNewPracticeExtras" runat="server" OnClick="btnNewPracticeExtras_Click" CausesValidation="false">new practice extra</asp:LinkButton>
            <asp:Repeater ID="rptPracticeExtras" runat="server">
                <HeaderTemplate><table class="list"><tr><th>practice extra</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("practiceExtra") %></td>
                        <td><%# Eval("isActive") %></td>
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
        <asp:Panel ID="pnlPracticeExtrasPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>practice extra</td><td><input id="txtPracticeExtra" runat="server" type="text" size="50" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPracticeExtra" ErrorMessage="the practice extra is required" Text="*" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
