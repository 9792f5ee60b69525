<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_icd10" %>
<asp:UpdatePanel ID="upICD10" runat="server">
    <ContentTemplate>
        <h2>ICD10 codes</h2>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
        <asp:Panel ID="pnlResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlICD10List" runat="server">
            <asp:LinkButton ID="btnNewICD10" runat="server" OnClick="btnNewICD10_Click" CausesValidation="false">new ICD10 code</asp:LinkButton>
            <asp:Repeater ID="rptICD10" runat="server">
                <HeaderTemplate><table class="list"><tr><th>code</th><th>description</th><th>active</th><th>external</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("icdCode") %></td>
                        <td><%# Eval("icdDescription") %></td>
                        <td><%# Eval("isActive") %></td>
                        <td><%# Eval("isExternal") %></td>
                        <td>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkEdit_Click" CausesValidation="false">edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkRemove" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkRemove_Click" CausesValidation="false">remove</asp:LinkButton>
                        </td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
        </asp:Panel>
        <asp:Panel ID="pnlICD10Page" runat="server" Visible="false">
            <table class="form">
                <tr><td>code</td><td><input id="txtCode" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCode" ErrorMessage="the code is required" Text="*" /></td></tr>
                <tr><td>description</td><td><input id="txtDescription" runat="server" type="text" size="60" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDescription" ErrorMessage="the description is required" Text="*" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
                <tr><td>external</td><td><asp:CheckBox ID="chkExternal" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
