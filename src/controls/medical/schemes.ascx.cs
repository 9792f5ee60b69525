/*
 * Lists medical scheme records in a repeater and switches to an edit form for creating or changing
 * one, with dropdowns of tariff plans and medical administrators. Session["MedicalScheme"] holds
 * the record being edited: New and Cancel clear it, Edit and a successful Save set it, and
 * btnSave_Click updates when it is present and inserts when it is not. The scheme code is the
 * value checked for duplicates on insert, and its field is disabled once a record is loaded or
 * created. All lists are bound on the first request, and the scheme list is rebound after each
 * change. Every handler logs exceptions and redirects to /error without ending the response.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;
using framework_library;
using framework_business;
using ASP;
using System.Web.UI.WebControls.Expressions;


public class controls_medical_schemes : System.Web.UI.UserControl
{
    #region Controls

    protected LinkButton btnNewMedicalScheme;
    protected AjaxControlToolkit.UpdatePanelAnimationExtender UpdatePanelAnimationExtender1;
    protected Repeater rptMedicalSchemes;
    protected Panel pnlMedicalSchemeList;
    protected ValidationSummary ValidationSummary6;
    protected Label lblResult;
    protected Panel pnlResult;
    protected HtmlInputText txtCode;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected HtmlInputText txtName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HtmlInputText txtTel;
    protected HtmlInputText txtFax;
    protected HtmlInputText txtEmail;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected CheckBox chkClaimActive;
    protected HtmlInputText txtActivationCode;
    protected DropDownList ddMedAdmin;
    protected DropDownList ddTariffPlans;
    protected HtmlInputText txtAddress1;
    protected HtmlInputText txtAddress2;
    protected HtmlInputText txtAddress3;
    protected HtmlInputText txtPostalCode;
    protected HtmlTextArea txtNotes;
    protected Button btnSave;
    protected Button btnCancel;
    protected Panel pnlMedicalSchemePage;
    protected UpdatePanel upMedicalSchemes;

    #endregion

    #region Properties

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get { return (global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    #region Procedures

    /// <summary>
    /// Loads every scheme for the repeater with an empty criteria field and value; lnkEdit_Click
    /// makes the same call with "recId" and an id to fetch one record.
    /// </summary>
    private void BindMedicalSchemeData()
    {
        try
        {
            ArrayList MedicalSchemes = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "", "", "name", "pal_", false);

            rptMedicalSchemes.DataSource = MedicalSchemes;
            rptMedicalSchemes.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Tariff items use the plan's code as their value. This matches oMedicalScheme.planCode, which
    /// PopulatePageFormValues looks up and SavePageFormValues writes back as a string.
    /// </summary>
    private void BindTariffs()
    {
        try
        {
            ArrayList Tariffs = xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "", "", "name", "pal_", false);

            ddTariffPlans.DataSource = Tariffs;
            ddTariffPlans.DataValueField = "code";
            ddTariffPlans.DataTextField = "name";
            ddTariffPlans.DataBind();
            // The placeholder's value is empty, so saving with no plan chosen stores "" as
            // planCode.
            ddTariffPlans.Items.Insert(0, new ListItem("select a tariff..", ""));
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", MethodInfo.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Uses a DataTable so that a computed display column can be added before binding.
    /// </summary>
    private void BindMedicalAdmins()
    {
        try
        {
            DataTable Admins = xData.GetTypedByCriteriaBeginsTable("recId", typeof(oMedicalAdministrator), "", "", "medSchemeName", "pal_", false);
            // The DataTable evaluates this expression column for each row. For example,
            // medSchemeName "Alpha" with msDestinationCode "A1" displays as "Alpha - A1".
            // System.Type.GetType("System.String") yields the same type as typeof(string).
            Admins.Columns.Add("medAdminAndCode", System.Type.GetType("System.String"), "medSchemeName + ' - ' + msDestinationCode");

            ddMedAdmin.DataSource = Admins;
            // The item value is the destination code alone, which SavePageFormValues stores in
            // msDestinationCode.
            ddMedAdmin.DataValueField = "msDestinationCode";
            ddMedAdmin.DataTextField = "medAdminAndCode";
            ddMedAdmin.DataBind();
            // The placeholder's value is empty, so saving with it selected stores "" as
            // msDestinationCode.
            ddMedAdmin.Items.Insert(0, new ListItem("select a medical administrator..", ""));
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", MethodInfo.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Copies the scheme's fields into the form. Each dropdown is set only when the stored code is
    /// among its items.
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalScheme _MedicalScheme)
    {
        try
        {
            txtCode.Value = _MedicalScheme.code;
            txtName.Value = _MedicalScheme.name;
            txtTel.Value = _MedicalScheme.tel;
            txtFax.Value = _MedicalScheme.fax;
            txtEmail.Value = _MedicalScheme.email;
            txtAddress1.Value = _MedicalScheme.address1;
            txtAddress2.Value = _MedicalScheme.address2;
            txtAddress3.Value = _MedicalScheme.address3;
            txtPostalCode.Value = _MedicalScheme.postCode;
            txtActivationCode.Value = _MedicalScheme.claimActivationCode;
            chkClaimActive.Checked = _MedicalScheme.claimActivated;
            txtNotes.Value = _MedicalScheme.notes;
            // No ClearSelection precedes these lookups. A code missing from the list therefore
            // leaves the previous selection in place, and SavePageFormValues would write that
            // selection back.
            if (ddTariffPlans.Items.FindByValue(_MedicalScheme.planCode) != null)
                ddTariffPlans.SelectedValue = _MedicalScheme.planCode;
            if (ddMedAdmin.Items.FindByValue(_MedicalScheme.msDestinationCode) != null)
                ddMedAdmin.SelectedValue = _MedicalScheme.msDestinationCode;

        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Does the reverse of PopulatePageFormValues. Exceptions are logged without rethrowing, so
    /// btnSave_Click continues after a failed copy.
    /// </summary>
    private void SavePageFormValues(ref oMedicalScheme _MedicalScheme)
    {
        try
        {
            _MedicalScheme.code = txtCode.Value;
            _MedicalScheme.name = txtName.Value;
            _MedicalScheme.tel = txtTel.Value;
            _MedicalScheme.fax = txtFax.Value;
            _MedicalScheme.email = txtEmail.Value;
            _MedicalScheme.address1 = txtAddress1.Value;
            _MedicalScheme.address2 = txtAddress2.Value;
            _MedicalScheme.address3 = txtAddress3.Value;
            _MedicalScheme.postCode = txtPostalCode.Value;
            _MedicalScheme.claimActivationCode = txtActivationCode.Value;
            _MedicalScheme.claimActivated = chkClaimActive.Checked;
            _MedicalScheme.notes = txtNotes.Value;
            // Both dropdown values are plain strings, so no parsing happens here, unlike the
            // doctor form's integer fields.
            _MedicalScheme.planCode = ddTariffPlans.SelectedValue;
            _MedicalScheme.msDestinationCode = ddMedAdmin.SelectedValue;

        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Shows either the form panel or the list panel by name. Other names change neither panel, but
    /// the result message is always hidden.
    /// </summary>
    private void TogglePanels(string panelName)
    {
        switch (panelName)
        {
            case "pnlMedicalSchemePage": pnlMedicalSchemePage.Visible = true;
                pnlMedicalSchemeList.Visible = false;
                break;
            case "pnlMedicalSchemeList": pnlMedicalSchemePage.Visible = false;
                pnlMedicalSchemeList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    #endregion

    #region Events

    /// <summary>
    /// Binds the scheme list and both dropdowns on the first request only; the handlers rebind just
    /// the scheme list after changes.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                BindMedicalSchemeData();
                BindTariffs();
                BindMedicalAdmins();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Clears the edit state so that Save inserts, and blanks the form from a new object. It also
    /// re-enables the code field, which editing and a successful insert disable.
    /// </summary>
    protected void btnNewMedicalScheme_Click(object sender, EventArgs e)
    {
        try
        {
            TogglePanels("pnlMedicalSchemePage");
            Session["MedicalSchemeId"] = 0;
            utils.disposeSession("MedicalScheme");
            oMedicalScheme NewMedicalSchemeData = new oMedicalScheme();
            PopulatePageFormValues(ref NewMedicalSchemeData);
            txtCode.Disabled = false;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalScheme MedicalSchemeObj = new oMedicalScheme();
        ArrayList MedicalSchemes = new ArrayList();
        try
        {
            // Only a sender whose exact runtime type is LinkButton is handled.
            if (sender.GetType() == typeof(LinkButton))
            {
                // CommandArgument holds the scheme's recId. Ids of 0 or below are ignored, and a
                // non-numeric argument throws into the catch.
                int lId = int.Parse(((LinkButton)sender).CommandArgument);
                if (lId > 0)
                {
                    Session["MedicalSchemeId"] = lId;
                    MedicalSchemes = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "recId", lId.ToString(), "", "pal_", false);

                    // Uses the first returned record. If none comes back, the form opens anyway
                    // and Session["MedicalScheme"] keeps its old value.
                    foreach (oMedicalScheme MedicalSchemeRecord in MedicalSchemes)
                    {
                        MedicalSchemeObj = MedicalSchemeRecord;
                        PopulatePageFormValues(ref MedicalSchemeObj);
                        Session["MedicalScheme"] = MedicalSchemeObj;
                        // Locks the code while editing, because the code is the value the insert
                        // path checks for duplicates.
                        txtCode.Disabled = true;
                        break;
                    }
                    TogglePanels("pnlMedicalSchemePage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Deletes the scheme whose recId is in the clicked link's CommandArgument. A false result
    /// leaves the page unchanged.
    /// </summary>
    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int lId = int.Parse(((LinkButton)sender).CommandArgument);
                if (xData.DeleteTyped("recId", lId.ToString(), typeof(oMedicalScheme), "pal_", false) == true)
                {
                    BindMedicalSchemeData();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected MedicalScheme was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Resets the edit state and rebinds the list before showing it, so that schemes saved on the
    /// form appear.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["MedicalSchemeId"] = 0;
            utils.disposeSession("MedicalScheme");
            BindMedicalSchemeData();
            TogglePanels("pnlMedicalSchemeList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Updates when a scheme is held in session; otherwise it inserts only if no scheme already has
    /// the entered code.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalScheme MedicalSchemeObj = new oMedicalScheme();
        try
        {
            if (utils.verifySession("MedicalScheme"))
            {
                // The session object is changed in place and sent to UpdateTyped keyed on its
                // recId; the code is not re-checked on this path.
                MedicalSchemeObj = (oMedicalScheme)Session["MedicalScheme"];
                SavePageFormValues(ref MedicalSchemeObj);
                if (xData.UpdateTyped("recId", MedicalSchemeObj.recId.ToString(), typeof(oMedicalScheme), MedicalSchemeObj, "pal_", false) == true)
                {
                    Session["MedicalSchemeId"] = MedicalSchemeObj.recId;
                    Session["MedicalScheme"] = MedicalSchemeObj;
                    BindMedicalSchemeData();

                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // When a scheme with this code exists, only the message below is shown and nothing
                // is saved.
                if (xData.VerifyExists("recId", typeof(oMedicalScheme), "code", txtCode.Value, "", "", false) == false)
                {
                    SavePageFormValues(ref MedicalSchemeObj);
                    // SaveTyped's return value becomes recId, and only a positive value counts as
                    // created.
                    MedicalSchemeObj.recId = xData.SaveTyped("recId", typeof(oMedicalScheme), MedicalSchemeObj, "pal_", false);
                    if (MedicalSchemeObj.recId > 0)
                    {
                        Session["MedicalSchemeId"] = MedicalSchemeObj.recId;
                        // Holding the new scheme in session makes the next Save an update of it.
                        // For example, if recId 7 is returned here, the next click calls
                        // UpdateTyped with "7".
                        Session["MedicalScheme"] = MedicalSchemeObj;
                        BindMedicalSchemeData();
                        pnlResult.Visible = true;
                        lblResult.Text = "your MedicalScheme was created successfully.";
                        // Locks the code now that the record exists, the same as the edit view.
                        txtCode.Disabled = true;
                    }
                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An Medical Scheme with this code already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalSchemes:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    #endregion
}
