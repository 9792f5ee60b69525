<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_practices" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:UpdatePanel ID="upPractices" runat="server">
    <ContentTemplate>
        <h2>Practices</h2>
        <asp:Panel ID="pnlPracticeList" runat="server">
            <asp:LinkButton ID="btnNewPractice" runat="server" OnClick="btnNewPractice_Click" CausesValidation="false">new practice</asp:LinkButton>
            <ajaxToolkit:UpdatePanelAnimationExtender ID="UpdatePanelAnimationExtender1" runat="server" TargetControlID="upPractices" />
            <asp:Repeater ID="rptPractices" runat="server">
                <HeaderTemplate><table class="list"><tr><th>name</th><th>practice no</th><th>tel</th><th>email</th><th>VAT %</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("practiceNo") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("email") %></td>
                        <td><%# Eval("vatRate") %></td>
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
        <asp:Panel ID="pnlPracticePage" runat="server" Visible="false">
            <table class="form">
                <tr><td>name</td><td><input id="txtName" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="the name is required" Text="*" /></td></tr>
                <tr><td>description</td><td><input id="txtDescription" runat="server" type="text" size="40" /></td></tr>
                <tr><td>qualifications</td><td><input id="txtQualifications" runat="server" type="text" size="40" /></td></tr>
                <tr><td>tel</td><td><input id="txtTel" runat="server" type="text" /></td></tr>
                <tr><td>fax</td><td><input id="txtFax" runat="server" type="text" /></td></tr>
                <tr><td>mobile</td><td><input id="txtMobile" runat="server" type="text" /></td></tr>
                <tr><td>email</td><td><input id="txtEmail" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtEmail" ErrorMessage="the email is required" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="the email is not valid" Text="*" /></td></tr>
                <tr><td>practice no</td><td><input id="txtPracNo" runat="server" type="text" /></td></tr>
                <tr><td>HPCSA no</td><td><input id="txtHPCSANo" runat="server" type="text" /></td></tr>
                <tr><td>incorporation no</td><td><input id="txtIncNumber" runat="server" type="text" /></td></tr>
                <tr><td>postal address</td><td><input id="txtPostal1" runat="server" type="text" size="40" /><br />
                    <input id="txtPostal2" runat="server" type="text" size="40" /><br />
                    <input id="txtPostal3" runat="server" type="text" size="40" /></td></tr>
                <tr><td>postal code</td><td><input id="txtPostalCode" runat="server" type="text" size="6" /></td></tr>
                <tr><td>bank</td><td><input id="txtBank" runat="server" type="text" /></td></tr>
                <tr><td>branch</td><td><input id="txtBranch" runat="server" type="text" /></td></tr>
                <tr><td>branch code</td><td><input id="txtBranchCode" runat="server" type="text" /></td></tr>
                <tr><td>account no</td><td><input id="txtAccountNo" runat="server" type="text" /></td></tr>
                <tr><td>account type</td><td><input id="txtAccountType" runat="server" type="text" /></td></tr>
                <tr><td>VAT rate %</td><td><input id="txtVatRate" runat="server" type="text" size="4" /></td></tr>
                <tr><td>AST payment excl. VAT</td><td><asp:CheckBox ID="chkASTPaymentExVat" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
