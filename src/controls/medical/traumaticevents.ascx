<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_traumaticevents" %>
<asp:UpdatePanel ID="upTraumaticEvent" runat="server">
    <ContentTemplate>
        <h2>Traumatic events</h2>
        <asp:Panel ID="pnlTraumaticEventList" runat="server">
            <asp:LinkButton ID="btnNewTraumaticEvent" runat="server" OnClick="btnNewTraumaticEvent_Click" CausesValidation="false">new traumatic event</asp:LinkButton>
            <asp:Repeater ID="rptTraumaticEvent" runat="server">
                <HeaderTemplate><table class="list"><tr><th>traumatic event</th><th>active</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("traumaticEvent") %></td>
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
        <asp:Panel ID="pnlTraumaticEventPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>patient type</td><td><asp:DropDownList ID="ddPatientType" runat="server" /></td></tr>
                <tr><td>traumatic event</td><td><input id="txtTraumaticEvent" runat="server" type="text" size="50" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTraumaticEvent" ErrorMessage="the traumatic event is required" Text="*" /></td></tr>
                <tr><td>active</td><td><asp:CheckBox ID="chkActive" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
