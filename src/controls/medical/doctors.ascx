<%@ Control Language="C#" AutoEventWireup="true" Inherits="controls_medical_doctors" %>
<asp:UpdatePanel ID="upDoctors" runat="server">
    <ContentTemplate>
        <h2>Doctors</h2>
        <asp:Panel ID="pnlDoctorList" runat="server">
            <asp:LinkButton ID="btnNewDoctor" runat="server" OnClick="btnNewDoctor_Click" CausesValidation="false">new doctor</asp:LinkButton>
            <asp:Repeater ID="rptDoctors" runat="server">
                <HeaderTemplate><table class="list"><tr><th>title</th><th>name</th><th>surname</th><th>email</th><th>BHF no</th><th></th></tr></HeaderTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("title") %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("surname") %></td>
                        <td><%# Eval("email") %></td>
                        <td><%# Eval("BHFRegNo") %></td>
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
        <asp:Panel ID="pnlDoctorPage" runat="server" Visible="false">
            <table class="form">
                <tr><td>title</td><td><input id="txtTitle" runat="server" type="text" size="6" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtTitle" ErrorMessage="the title is required" Text="*" /></td></tr>
                <tr><td>name</td><td><input id="txtName" runat="server" type="text" size="30" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" ErrorMessage="the name is required" Text="*" /></td></tr>
                <tr><td>surname</td><td><input id="txtSurname" runat="server" type="text" size="30" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSurname" ErrorMessage="the surname is required" Text="*" /></td></tr>
                <tr><td>initials</td><td><input id="txtInitials" runat="server" type="text" size="6" /></td></tr>
                <tr><td>tel</td><td><input id="txtTel" runat="server" type="text" /></td></tr>
                <tr><td>fax</td><td><input id="txtFax" runat="server" type="text" /></td></tr>
                <tr><td>mobile</td><td><input id="txtMobile" runat="server" type="text" /></td></tr>
                <tr><td>email</td><td><input id="txtEmail" runat="server" type="text" size="40" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtEmail" ErrorMessage="the email is required" Text="*" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="the email is not valid" Text="*" /></td></tr>
                <tr><td>BHF no</td><td><input id="txtBHFNo" runat="server" type="text" /></td></tr>
                <tr><td>HPCSA no</td><td><input id="txtHPCSANo" runat="server" type="text" /></td></tr>
                <tr><td>address</td><td><input id="txtAddress1" runat="server" type="text" size="40" /><br />
                    <input id="txtAddress2" runat="server" type="text" size="40" /><br />
                    <input id="txtAddress3" runat="server" type="text" size="40" /></td></tr>
                <tr><td>postal code</td><td><input id="txtPostalCode" runat="server" type="text" size="6" /></td></tr>
            </table>
            <asp:UpdatePanel ID="upPracticeMember" runat="server">
                <ContentTemplate>
                    <table class="form">
                        <tr><td>practice member</td><td><asp:CheckBox ID="chkMember" runat="server" AutoPostBack="true" OnCheckedChanged="chkMember_CheckedChanged" /></td></tr>
                    </table>
                    <asp:Panel ID="pnlPracticeMember" runat="server" Visible="false">
                        <table class="form">
                            <tr><td>practice</td><td><asp:DropDownList ID="ddPractices" runat="server" /></td></tr>
                        </table>
                    </asp:Panel>
                    <table class="form">
                        <tr><td>assistant</td><td><asp:CheckBox ID="chkIsAssistant" runat="server" AutoPostBack="true" OnCheckedChanged="chkIsAssistant_CheckedChanged" /></td></tr>
                    </table>
                    <asp:Panel ID="pnlAssistant" runat="server" Visible="false">
                        <table class="form">
                            <tr><td>assistant type</td><td>
                                <asp:DropDownList ID="ddAssistantType" runat="server">
                                    <asp:ListItem Value="1">first assistant</asp:ListItem>
                                    <asp:ListItem Value="2">second assistant</asp:ListItem>
                                </asp:DropDownList>
                                <asp:RequiredFieldValidator ID="reqAssistantType" runat="server" ControlToValidate="ddAssistantType" ErrorMessage="the assistant type is required" Text="*" /></td></tr>
                        </table>
                    </asp:Panel>
                </ContentTemplate>
            </asp:UpdatePanel>
            <asp:Button ID="btnSave" runat="server" Text="save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
