<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_schemes" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:UpdatePanel ID="upMedicalSchemes" runat="server">
    <ContentTemplate>
        <h2>Medical schemes</h2>
        <asp:Panel ID="pnlMedicalSchemeList" runat="server">
            <asp:LinkButton ID="btnNewMedicalScheme" runat="server" OnClick="btnNewMedicalScheme_Click" CausesValidation="false">new medical scheme</asp:LinkButton>
            <ajaxToolkit:UpdatePanelAnimationExtender ID="UpdatePanelAnimationExtender1" runat="server" TargetControlID="upMedicalSchemes" />
            <asp:Repeater ID="rptMedicalSchemes" runat="server">
                <HeaderTemplate><table class="list"><tr><th>code</th><th>name</th><th>tariff plan</th><th>destination code</th><th>claim active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("planCode") %></td>
                        <td><%# Eval("msDestinationCode") %></td>
                        <td><%# Eval("claimActivated") %></td>
                        <td>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkEdit_Click" CausesValidation="false">edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkRemove" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkRemove_Click" CausesValidation="false">remove</asp:LinkButton>
                        </td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
        </asp:Panel>
        <asp:ValidationSummary ID="ValidationSummary6" runat="server" />
        <asp:Panel ID="pnlResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlMedicalSchemePage" runat="server" Visible="false">
            <table class="form">
                <tr><td>code</td><td><input id="txtCode" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCode" ErrorMessage="the code is required" Text="*" /></td></tr>
                <tr><td>name</td><td><input id="txtName" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="the name is required" Text="*" /></td></tr>
                <tr><td>tel</td><td><input id="txtTel" runat="server" type="text" /></td></tr>
                <tr><td>fax</td><td><input id="txtFax" runat="server" type="text" /></td></tr>
                <tr><td>email</td><td><input id="txtEmail" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtEmail" ErrorMessage="the email is required" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="the email is not valid" Text="*" /></td></tr>
                <tr><td>claim active</td><td><asp:CheckBox ID="chkClaimActive" runat="server" /></td></tr>
                <tr><td>claim activation code</td><td><input id="txtActivationCode" runat="server" type="text" /></td></tr>
                <tr><td>medical administrator</td><td><asp:DropDownList ID="ddMedAdmin" runat="server" /></td></tr>
                <tr><td>tariff plan</td><td><asp:DropDownList ID="ddTariffPlans" runat="server" /></td></tr>
                <tr><td>address</td><td><input id="txtAddress1" runat="server" type="text" size="40" /><br />
                    <input id="txtAddress2" runat="server" type="text" size="40" /><br />
                    <input id="txtAddress3" runat="server" type="text" size="40" /></td></tr>
                <tr><td>postal code</td><td><input id="txtPostalCode" runat="server" type="text" size="6" /></td></tr>
                <tr><td>notes</td><td><textarea id="txtNotes" runat="server" rows="3" cols="50"></textarea></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
