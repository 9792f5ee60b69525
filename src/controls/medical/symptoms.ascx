<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_symptoms" %>
<asp:UpdatePanel ID="upSymptom" runat="server">
    <ContentTemplate>
        <h2>Symptoms</h2>
        <asp:Panel ID="pnlSymptomList" runat="server">
            <asp:LinkButton ID="btnNewSymptom" runat="server" OnClick="btnNewSymptom_Click" CausesValidation="false">new symptom</asp:LinkButton>
            <asp:Repeater ID="rptSymptom" runat="server">
                <HeaderTemplate><table class="list"><tr><th>symptom</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("symptom") %></td>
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
        <asp:Panel ID="pnlSymptomPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>patient type</td><td><asp:DropDownList ID="ddPatientType" runat="server" /></td></tr>
                <tr><td>symptom</td><td><input id="txtSymptom" runat="server" type="text" size="50" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSymptom" ErrorMessage="the symptom is required" Text="*" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
