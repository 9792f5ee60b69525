<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_medadmins" %>
<asp:UpdatePanel ID="upMedicalAdmins" runat="server">
    <ContentTemplate>
        <h2>Medical administrators</h2>
        <asp:Panel ID="pnlMedicalAdminList" runat="server">
            <asp:LinkButton ID="btnNewMedicalAdmin" runat="server" OnClick="btnNewMedicalAdmin_Click" CausesValidation="false">new medical administrator</asp:LinkButton>
            <asp:Repeater ID="rptMedicalAdmins" runat="server">
                <HeaderTemplate><table class="list"><tr><th>medical scheme</th><th>administrator</th><th>destination code</th><th>end date</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("medSchemeName") %></td>
                        <td><%# Eval("administratorName") %></td>
                        <td><%# Eval("msDestinationCode") %></td>
                        <td><%# Eval("msEndDate", "{0:dd/MM/yyyy}") %></td>
                        <td><asp:LinkButton ID="lnkEdit" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkEdit_Click" CausesValidation="false">edit</asp:LinkButton></td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
        </asp:Panel>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
        <asp:Panel ID="pnlResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlMedicalAdminPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>medical scheme name</td><td><input id="txtMedicalSchemeName" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtMedicalSchemeName" ErrorMessage="the medical scheme name is required" Text="*" /></td></tr>
                <tr><td>administrator name</td><td><input id="txtAdministratorName" runat="server" type="text" size="40" /></td></tr>
                <tr><td>destination code</td><td><input id="txtDSCode" runat="server" type="text" /></td></tr>
                <tr><td>QEDI code</td><td><input id="txtQEDICode" runat="server" type="text" /></td></tr>
                <tr><td>MSV allowed</td><td><asp:CheckBox ID="chkMSVAllowed" runat="server" /></td></tr>
                <tr><td>reversal allowed</td><td><asp:CheckBox ID="chkReversalAllowed" runat="server" /></td></tr>
                <tr><td>date updated (dd/MM/yyyy)</td><td><input id="txtDateUpdated" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDateUpdated" ErrorMessage="the date updated is required" Text="*" /></td></tr>
                <tr><td>end date (dd/MM/yyyy)</td><td><input id="txtEndDate" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtEndDate" ErrorMessage="the end date is required" Text="*" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
