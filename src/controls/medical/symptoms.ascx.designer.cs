public partial class controls_medical_symptoms
{
    protected global::System.Web.UI.WebControls.LinkButton btnNewSymptom;
    protected global::System.Web.UI.WebControls.Repeater rptSymptom;
    protected global::System.Web.UI.WebControls.Panel pnlSymptomList;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected global::System.Web.UI.WebControls.Label lblResult;
    protected global::System.Web.UI.WebControls.Panel pnlResult;
    protected global::System.Web.UI.WebControls.DropDownList ddPatientType;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSymptom;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.CheckBox chkActive;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
    protected global::System.Web.UI.WebControls.Panel pnlSymptomPage;
    protected global::System.Web.UI.UpdatePanel upSymptom;
}
