public partial class controls_medical_practices
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewPractice;
    protected global::AjaxControlToolkit.UpdatePanelAnimationExtender UpdatePanelAnimationExtender1;
    protected global::System.Web.UI.WebControls.Repeater rptPractices;
    protected global::System.Web.UI.WebControls.Panel pnlPracticeList;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary6;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtName;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDescription;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtQualifications;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtTel;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtFax;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtMobile;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPracNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtHPCSANo;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtIncNumber;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPostal1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPostal2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPostal3;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPostalCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBank;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBranch;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBranchCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtAccountNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtAccountType;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtVatRate;
    protected global::System.Web.UI.WebControls.CheckBox chkASTPaymentExVat;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlPracticePage;
    protected global::System.Web.UI.UpdatePanel upPractices;
}
