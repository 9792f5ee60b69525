public partial class controls_medical_icd10
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewICD10;
    protected global::System.Web.UI.WebControls.Repeater rptICD10;
    protected global::System.Web.UI.WebControls.Panel pnlICD10List;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCode;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDescription;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.CheckBox chkExternal;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlICD10Page;
    protected global::System.Web.UI.UpdatePanel upICD10;
}
