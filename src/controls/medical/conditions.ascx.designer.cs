public partial class controls_medical_conditions
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewCondition;
    protected global::AjaxControlToolkit.UpdatePanelAnimationExtender UpdatePanelAnimationExtender1;
    protected global::System.Web.UI.WebControls.Repeater rptCondition;
    protected global::System.Web.UI.WebControls.Panel pnlConditionList;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary6;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.WebControls.DropDownList ddConditionType;
    protected global::System.Web.UI.WebControls.DropDownList ddPatientType;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCondition;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSequence;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlConditionPage;
    protected global::System.Web.UI.UpdatePanel upCondition;
}
