<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_conditions" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:UpdatePanel ID="upCondition" runat="server">
    <ContentTemplate>
        <h2>Conditions</h2>
        <asp:Panel ID="pnlConditionList" runat="server">
            <asp:LinkButton ID="btnNewCondition" runat="server" OnClick="btnNewCondition_Click" CausesValidation="false">new condition</asp:LinkButton>
            <ajaxToolkit:UpdatePanelAnimationExtender ID="UpdatePanelAnimationExtender1" runat="server" TargetControlID="upCondition" />
            <asp:Repeater ID="rptCondition" runat="server">
                <HeaderTemplate><table class="list"><tr><th>condition</th><th>sequence</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("condition") %></td>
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
        <asp:ValidationSummary ID="ValidationSummary6" runat="server" />
        <asp:Panel ID="pnlResult" runat="server" Visible="false" CssClass="result">
            <asp:Label ID="lblResult" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlConditionPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>condition type</td><td><asp:DropDownList ID="ddConditionType" runat="server" /></td></tr>
                <tr><td>patient type</td><td><asp:DropDownList ID="ddPatientType" runat="server" /></td></tr>
                <tr><td>condition</td><td><input id="txtCondition" runat="server" type="text" size="50" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtCondition" ErrorMessage="the condition is required" Text="*" /></td></tr>
                <tr><td>sequence</td><td><input id="txtSequence" runat="server" type="text" size="5" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSequence" ErrorMessage="the sequence is required" Text="*" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
