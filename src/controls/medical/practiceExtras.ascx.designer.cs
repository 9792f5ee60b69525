public partial class controls_medical_practiceExtras
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewPracticeExtras;
    protected global::System.Web.UI.WebControls.Repeater rptPracticeExtras;
    protected global::System.Web.UI.WebControls.Panel pnlPracticeExtrasList;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtPracticeExtra;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlPracticeExtrasPage;
    protected global::System.Web.UI.UpdatePanel upPracticeExtras;
}
