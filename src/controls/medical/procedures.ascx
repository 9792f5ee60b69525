<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_procedures" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:UpdatePanel ID="upProcedures" runat="server">
    <ContentTemplate>
        <h2>Procedures</h2>
        <asp:Panel ID="pnlProcedureList" runat="server">
            <asp:LinkButton ID="btnNewProcedure" runat="server" OnClick="btnNewProcedure_Click" CausesValidation="false">new procedure</asp:LinkButton>
            <ajaxToolkit:UpdatePanelAnimationExtender ID="UpdatePanelAnimationExtender1" runat="server" TargetControlID="upProcedures" />
            <asp:Repeater ID="rptProcedures" runat="server">
                <HeaderTemplate><table class="list"><tr><th>code</th><th>description</th><th>abbreviation</th><th>code type</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("description") %></td>
                        <td><%# Eval("procedureAbbreviation") %></td>
                        <td><%# (framework_library.enums.procedureCodeType)Eval("codeType") %></td>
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
        <asp:Panel ID="pnlProcedurePage" runat="server" Visible="false">
            <table class="form">
                <tr><td>code</td><td><input id="txtCode" runat="server" type="text" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtCode" ErrorMessage="the code is required" Text="*" /></td></tr>
                <tr><td>description</td><td><input id="txtDescription" runat="server" type="text" size="60" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtDescription" ErrorMessage="the description is required" Text="*" /></td></tr>
                <tr><td>abbreviation</td><td><input id="txtAbbreviation" runat="server" type="text" /></td></tr>
            </table>
            <asp:UpdatePanel ID="upCodeType" runat="server">
                <ContentTemplate>
                    <table class="form">
                        <tr><td>code type</td><td>
                            <asp:DropDownList ID="ddCodeTypes" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddCodeTypes_SelectedIndexChanged">
                                <asp:ListItem Value="0">Standard</asp:ListItem>
                                <asp:ListItem Value="1">Consumable</asp:ListItem>
                                <asp:ListItem Value="2">Modifier</asp:ListItem>
                                <asp:ListItem Value="3">Macro</asp:ListItem>
                            </asp:DropDownList></td></tr>
                    </table>
                    <asp:Panel ID="pnlConsumable" runat="server" Visible="false">
                        <table class="form">
                            <tr><td>NAPPI</td><td><input id="txtNAPPI" runat="server" type="text" /></td></tr>
                            <tr><td>NAPPI suffix</td><td><input id="txtNAPPISuffix" runat="server" type="text" /></td></tr>
                            <tr><td>consumable code</td><td>
                                <asp:DropDownList ID="ddConsumableCode" runat="server">
                                    <asp:ListItem Value="01">material</asp:ListItem>
                                    <asp:ListItem Value="02">medicine</asp:ListItem>
                                </asp:DropDownList></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="pnlModifier" runat="server" Visible="false">
                        <table class="form">
                            <tr><td>modifier %</td><td><input id="txtModifier" runat="server" type="text" size="6" /></td></tr>
                        </table>
                    </asp:Panel>
                </ContentTemplate>
            </asp:UpdatePanel>
            <table class="form">
                <tr><td>comments</td><td><textarea id="txtComments" runat="server" rows="3" cols="50"></textarea></td></tr>
            </table>
            <asp:UpdatePanel ID="upRates" runat="server">
                <ContentTemplate>
                    <asp:Panel ID="pnlRates" runat="server" Visible="false">
                        <table class="form">
                            <tr><td>tariff plan</td><td><asp:DropDownList ID="ddTariffPlans" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddTariffPlans_SelectedIndexChanged" /></td></tr>
                            <tr><td>rate</td><td><input id="txtRate" runat="server" type="text" size="10" />
                                <asp:CheckBox ID="chkApplyRate" runat="server" Text="apply to all plans" />
                                <asp:Button ID="btnApplyRate" runat="server" Text="apply" OnClick="btnApplyRate_Click" CausesValidation="false" />
                                <asp:Label ID="lblRateResult" runat="server" /></td></tr>
                        </table>
                    </asp:Panel>
                </ContentTemplate>
            </asp:UpdatePanel>
            <table class="form">
                <tr><td>ICD10 codes</td><td>
                    <input id="txtICD1" runat="server" type="text" size="8" />
                    <input id="txtICD2" runat="server" type="text" size="8" />
                    <input id="txtICD3" runat="server" type="text" size="8" />
                    <input id="txtICD4" runat="server" type="text" size="8" /></td></tr>
                <tr><td>claim active</td><td><asp:CheckBox ID="chkClaimActive" runat="server" /></td></tr>
                <tr><td>non-surgical</td><td><asp:CheckBox ID="chkNonSurgical" runat="server" /></td></tr>
                <tr><td>additional description</td><td><asp:CheckBox ID="chkAdditionalDescription" runat="server" /></td></tr>
                <tr><td></td><td><asp:CheckBox ID="chkUseMacroRate" runat="server" Text="use the macro rate" Visible="false" /></td></tr>
            </table>
            <asp:Panel ID="pnlMakroProcedures" runat="server" Visible="false">
                <asp:Label ID="lblMacroSetup" runat="server" Text="macro procedures" Font-Bold="true" />
                <table class="form">
                    <tr>
                        <td><asp:DropDownList ID="ddMacroProcedure" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddMacroProcedure_SelectedIndexChanged" /></td>
                        <td>qty <asp:TextBox ID="txtMacroQty" runat="server" Columns="4" /></td>
                        <td>rate <asp:TextBox ID="txtMacroRate" runat="server" Columns="8" /></td>
                        <td><asp:LinkButton ID="btnAddMacroProcedure" runat="server" OnClick="btnAddMacroProcedure_Click" CausesValidation="false">Add</asp:LinkButton></td>
                    </tr>
                </table>
                <asp:Repeater ID="rptMacroProcedures" runat="server">
                    <HeaderTemplate><table class="list"><tr><th>procedure</th><th>qty</th><th>rate</th><th></th></tr></HeaderTemplate>
                    <ItemTemplate>
                        <tr>
                            <td><%# Eval("description") %></td>
                            <td><%# Eval("quantity") %></td>
                            <td><%# Eval("rate") %></td>
                            <td>
                                <asp:LinkButton ID="lnkEditMacro" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="lnkEditMacro_Click" CausesValidation="false">edit</asp:LinkButton>
                                <asp:LinkButton ID="lnkRemoveMacro" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="lnkRemoveMacro_Click" CausesValidation="false">remove</asp:LinkButton>
                            </td>
                        </tr>
                    </ItemTemplate>
                    <FooterTemplate></table></FooterTemplate>
                </asp:Repeater>
            </asp:Panel>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
