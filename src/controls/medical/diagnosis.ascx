<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_diagnosis" %>
<asp:UpdatePanel ID="upDiagnosis" runat="server">
    <ContentTemplate>
        <h2>Diagnoses</h2>
        <asp:Panel ID="pnlDiagnosisList" runat="server">
            <asp:LinkButton ID="btnNewDiagnosis" runat="server" OnClick="btnNewDiagnosis_Click" CausesValidation="false">new diagnosis</asp:LinkButton>
            <asp:Repeater ID="rptDiagnosis" runat="server">
                <HeaderTemplate><table class="list"><tr><th>diagnosis</th><th>category</th><th>primary ICD10</th><th>sequence</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("diagnosis") %></td>
                        <td><asp:Label ID="lblCategory" runat="server" Text='<%# Eval("categoryId") %>' /></td>
                        <td><asp:Label ID="lblPrimaryICD10" runat="server" Text='<%# Eval("primaryICD10Id") %>' /></td>
                        <td><%# Eval("sequence") %></td>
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
        <asp:Panel ID="pnlDiagnosisPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>category</td><td><asp:DropDownList ID="ddCategory" runat="server" /></td></tr>
                <tr><td>diagnosis</td><td><asp:TextBox ID="txtDiagnosis" runat="server" Columns="50" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtDiagnosis" ErrorMessage="the diagnosis is required" Text="*" /></td></tr>
                <tr><td>primary ICD10</td><td><asp:DropDownList ID="ddICD10" runat="server" /></td></tr>
                <tr><td>sequence</td><td><asp:DropDownList ID="ddSequence" runat="server" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>

        <h2>Diagnosis categories</h2>
        <asp:Panel ID="pnlCategoryList" runat="server">
            <asp:LinkButton ID="lnkAddCategory" runat="server" OnClick="lnkAddCategory_Click" CausesValidation="false">new category</asp:LinkButton>
            <asp:Repeater ID="rptCategory" runat="server">
                <HeaderTemplate><table class="list"><tr><th>category</th><th>sequence</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("category") %></td>
                        <td><%# Eval("sequence") %></td>
                        <td><%# Eval("isActive") %></td>
                        <td>
                            <asp:LinkButton ID="lnkEditCat" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkEditCat_Click" CausesValidation="false">edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkRemoveCat" runat="server" CommandArgument='<%# Eval("recId") %>' OnClick="lnkRemoveCat_Click" CausesValidation="false">remove</asp:LinkButton>
                        </td>
                    </tr>
                </ItemTemplate>
                <FooterTemplate></table></FooterTemplate>
            </asp:Repeater>
        </asp:Panel>
        <asp:Panel ID="pnlCategoryResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblCategoryResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlCategoryPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>category</td><td><input id="txtCategory" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCategory" ValidationGroup="category" ErrorMessage="the category is required" Text="*" /></td></tr>
                <tr><td>sequence</td><td><asp:DropDownList ID="ddSequenceCat" runat="server" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActiveCat" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSaveCat" runat="server" Text="save category" OnClick="btnSaveCat_Click" ValidationGroup="category" />
            <asp:Button ID="btnCancelCat" runat="server" Text="cancel" OnClick="btnCancelCat_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
