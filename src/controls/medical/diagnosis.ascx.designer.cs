public partial class controls_medical_diagnosis
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewDiagnosis;
    protected global::System.Web.UI.WebControls.Repeater rptDiagnosis;
    protected global::System.Web.UI.WebControls.Panel pnlDiagnosisList;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.WebControls.DropDownList ddCategory;
    protected global::System.Web.UI.WebControls.TextBox txtDiagnosis;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.DropDownList ddICD10;
    protected global::System.Web.UI.WebControls.DropDownList ddSequence;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlDiagnosisPage;
    protected global::System.Web.UI.WebControls.LinkButton lnkAddCategory;
    protected global::System.Web.UI.WebControls.Repeater rptCategory;
    protected global::System.Web.UI.WebControls.Panel pnlCategoryList;
    protected global::System.Web.UI.WebControls.Label lblCategoryResult;
    protected global::System.Web.UI.WebControls.Panel pnlCategoryResult;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.DropDownList ddSequenceCat;
    protected global::System.Web.UI.WebControls.CheckBox chkActiveCat;
    protected global::System.Web.UI.WebControls.Button btnSaveCat;
    protected global::System.Web.UI.WebControls.Button btnCancelCat;
    protected global::System.Web.UI.WebControls.Panel pnlCategoryPage;
    protected global::System.Web.UI.UpdatePanel upDiagnosis;
}
