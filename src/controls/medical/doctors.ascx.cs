/*
 * Lists medical doctor records in a repeater and switches to an edit form for creating or changing
 * one. Session["Doctor"] carries the record being edited between postbacks: New and Cancel clear
 * it, Edit and a successful Save set it, and btnSave_Click updates when it is present and inserts
 * when it is not. PopulatePageFormValues and SavePageFormValues copy between that record and the
 * form in opposite directions. The list and the practice dropdown are bound on the first request,
 * and the list is rebound after each change. Every handler logs exceptions and redirects to /error
 * with endResponse false, so the rest of the page lifecycle still runs.
 */
using System;
using System.Collections;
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


public class controls_medical_doctors : System.Web.UI.UserControl
{
    #region Controls

    protected LinkButton btnNewDoctor;
    protected Repeater rptDoctors;
    protected Panel pnlDoctorList;
    protected ValidationSummary ValidationSummary6;
    protected Label lblResult;
    protected Panel pnlResult;
    protected HtmlInputText txtTitle;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected HtmlInputText txtName;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected HtmlInputText txtSurname;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected HtmlInputText txtInitials;
    protected HtmlInputText txtTel;
    protected HtmlInputText txtFax;
    protected HtmlInputText txtMobile;
    protected HtmlInputText txtEmail;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected HtmlInputText txtBHFNo;
    protected HtmlInputText txtHPCSANo;
    protected HtmlInputText txtAddress1;
    protected HtmlInputText txtAddress2;
    protected HtmlInputText txtAddress3;
    protected HtmlInputText txtPostalCode;
    protected CheckBox chkMember;
    protected DropDownList ddPractices;
    protected Panel pnlPracticeMember;
    protected UpdatePanel upPracticeMember;
    protected CheckBox chkIsAssistant;
    protected DropDownList ddAssistantType;
    protected RequiredFieldValidator reqAssistantType;
    protected Panel pnlAssistant;
    protected Button btnSave;
    protected Button btnCancel;
    protected Panel pnlDoctorPage;
    protected UpdatePanel upDoctors;

    #endregion

    #region Properties

    /// <summary>
    /// Gives a typed view of Context.Profile; the cast throws if the configured profile is of
    /// another type.
    /// </summary>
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
    /// Loads every doctor record for the repeater. The criteria field and value are empty here,
    /// whereas lnkEdit_Click passes "recId" and an id to fetch a single record.
    /// </summary>
    private void BindDoctorData()
    {
        try
        {
            ArrayList oDoctors = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDoctor), "", "", "name", "pal_", false);

            rptDoctors.DataSource = oDoctors;
            rptDoctors.DataBind();
        }
        catch (Exception ex)
        {
            // Passing false to Redirect does not end the response, so the caller keeps running
            // after this with the repeater left unbound.
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Fills the practice dropdown with each practice's recId as the item value and its name as the
    /// text.
    /// </summary>
    private void BindPractices()
    {
        try
        {
            ArrayList Practices = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "", "", "name", "pal_", false);

            ddPractices.DataSource = Practices;
            ddPractices.DataValueField = "recId";
            ddPractices.DataTextField = "name";
            ddPractices.DataBind();
            // The placeholder's value "0" is what SavePageFormValues parses into practiceId when
            // no practice is picked. PopulatePageFormValues only selects a practice when
            // practiceId is above 0, so a stored 0 comes back as this placeholder.
            ddPractices.Items.Insert(0, new ListItem("select a practice..", "0"));
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Copies a doctor's fields into the form controls and shows the practice and assistant panels
    /// to match its flags; the ref parameter is never reassigned.
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalDoctor _Doctor)
    {
        try
        {
            txtTitle.Value = _Doctor.title;
            txtName.Value = _Doctor.name;
            txtSurname.Value = _Doctor.surname;
            txtInitials.Value = _Doctor.initials;
            txtTel.Value = _Doctor.tel;
            txtFax.Value = _Doctor.fax;
            txtMobile.Value = _Doctor.mobile;
            txtEmail.Value = _Doctor.email;
            txtBHFNo.Value = _Doctor.BHFRegNo;
            txtHPCSANo.Value = _Doctor.HPCSARegNo;
            txtPostalCode.Value = _Doctor.postalCode;
            txtAddress1.Value = _Doctor.address1;
            txtAddress2.Value = _Doctor.address2;
            txtAddress3.Value = _Doctor.address3;
            // Clearing first matters for practiceId 0: nothing else gets selected, so the dropdown
            // shows its first item, the placeholder, instead of the previously edited doctor's
            // practice.
            ddPractices.ClearSelection();
            // Setting SelectedValue to an id with no matching item throws, which lands in the
            // catch and the /error redirect.
            if (_Doctor.practiceId > 0)
                ddPractices.SelectedValue = _Doctor.practiceId.ToString();
            chkMember.Checked = _Doctor.isMember;
            ddAssistantType.ClearSelection();
            // The item is looked up first, so an assistantType missing from the list leaves no
            // item selected instead of throwing as the practice assignment would.
            if (ddAssistantType.Items.FindByValue(_Doctor.assistantType.ToString()) != null)
                ddAssistantType.Items.FindByValue(_Doctor.assistantType.ToString()).Selected = true;
            chkIsAssistant.Checked = _Doctor.isAssistant;

            // Applies the same visibility rule as the CheckedChanged handlers, because setting
            // Checked in code does not raise those events.
            if (_Doctor.isMember) pnlPracticeMember.Visible = true;
            else pnlPracticeMember.Visible = false;

            if (_Doctor.isAssistant) pnlAssistant.Visible = true;
            else pnlAssistant.Visible = false;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Does the reverse of PopulatePageFormValues and overwrites the passed doctor's fields with
    /// the form values. It writes practiceId and assistantType even when their checkboxes are
    /// unticked.
    /// </summary>
    private void SavePageFormValues(ref oMedicalDoctor _Doctor)
    {
        try
        {
            _Doctor.name = txtName.Value;
            _Doctor.surname = txtSurname.Value;
            _Doctor.title = txtTitle.Value;
            _Doctor.tel = txtTel.Value;
            _Doctor.fax = txtFax.Value;
            _Doctor.mobile = txtMobile.Value;
            _Doctor.email = txtEmail.Value;
            _Doctor.initials = txtInitials.Value;
            _Doctor.BHFRegNo = txtBHFNo.Value;
            _Doctor.HPCSARegNo = txtHPCSANo.Value;
            _Doctor.address1 = txtAddress1.Value;
            _Doctor.address2 = txtAddress2.Value;
            _Doctor.address3 = txtAddress3.Value;
            _Doctor.postalCode = txtPostalCode.Value;
            _Doctor.isMember = chkMember.Checked;
            // With the placeholder selected this parses "0"; a non-numeric value throws
            // FormatException.
            _Doctor.practiceId = int.Parse(ddPractices.SelectedValue);
            _Doctor.isAssistant = chkIsAssistant.Checked;
            // ddAssistantType items must have integer values. If parsing fails, the catch logs and
            // redirects but does not rethrow, so btnSave_Click continues with whatever fields were
            // copied before the failure.
            _Doctor.assistantType = int.Parse(ddAssistantType.SelectedValue);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Shows either the form panel or the list panel by name. Any other name changes neither panel
    /// but still hides the result message.
    /// </summary>
    private void TogglePanels(string panelName)
    {
        switch (panelName)
        {
            case "pnlDoctorPage": pnlDoctorPage.Visible = true;
                pnlDoctorList.Visible = false;
                break;
            case "pnlDoctorList": pnlDoctorPage.Visible = false;
                pnlDoctorList.Visible = true;
                break;
        }
        // Hidden on each switch so that a success or duplicate message does not linger on the
        // other view.
        pnlResult.Visible = false;
    }

    #endregion

    #region Events

    /// <summary>
    /// Binding happens only on the first request; on postbacks the handlers rebind the list
    /// themselves after changes.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!Page.IsPostBack)
            {
                BindDoctorData();
                BindPractices();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Clears both edit-state session keys so that verifySession fails in btnSave_Click and Save
    /// takes the insert path.
    /// </summary>
    protected void btnNewDoctor_Click(object sender, EventArgs e)
    {
        try
        {
            TogglePanels("pnlDoctorPage");
            Session["DoctorId"] = 0;
            utils.disposeSession("Doctor");
            oMedicalDoctor NewDoctorData = new oMedicalDoctor();
            // Populating from a new object replaces the values left in the form by any previously
            // edited doctor.
            PopulatePageFormValues(ref NewDoctorData);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalDoctor DoctorObj = new oMedicalDoctor();
        ArrayList oDoctors = new ArrayList();
        try
        {
            // Only handles a sender whose exact runtime type is LinkButton; a subclass of
            // LinkButton would be ignored.
            if (sender.GetType() == typeof(LinkButton))
            {
                // The repeater row's CommandArgument carries the doctor's recId. A non-numeric
                // argument throws and goes to the catch.
                int lId = int.Parse(((LinkButton)sender).CommandArgument);
                if (lId > 0)
                {
                    Session["DoctorId"] = lId;
                    oDoctors = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDoctor), "recId", lId.ToString(), "", "pal_", false);

                    // Takes the first record only. If none is returned, the form still opens and
                    // Session["Doctor"] keeps whatever value it had.
                    foreach (oMedicalDoctor DoctorRecord in oDoctors)
                    {
                        DoctorObj = DoctorRecord;
                        PopulatePageFormValues(ref DoctorObj);
                        // Storing the record here is what switches btnSave_Click to the update
                        // path.
                        Session["Doctor"] = DoctorObj;
                        break;
                    }
                    TogglePanels("pnlDoctorPage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Deletes the doctor whose recId is in the clicked link's CommandArgument. When DeleteTyped
    /// returns false, no message is shown and the list is not rebound.
    /// </summary>
    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int lId = int.Parse(((LinkButton)sender).CommandArgument);
                if (xData.DeleteTyped("recId", lId.ToString(), typeof(oMedicalDoctor), "pal_", false) == true)
                {
                    BindDoctorData();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected Doctor was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Clears the edit state so that a later Save inserts. It rebinds the list before showing it,
    /// so the list reflects any saves made on the form.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["DoctorId"] = 0;
            utils.disposeSession("Doctor");
            BindDoctorData();
            TogglePanels("pnlDoctorList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Updates when a doctor is held in session; otherwise it inserts after checking that no doctor
    /// already has the entered email. The form stays open on both paths.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalDoctor DoctorObj = new oMedicalDoctor();
        try
        {
            if (utils.verifySession("Doctor"))
            {
                // The session object is modified in place by SavePageFormValues and then passed to
                // UpdateTyped keyed on its recId.
                DoctorObj = (oMedicalDoctor)Session["Doctor"];
                SavePageFormValues(ref DoctorObj);
                if (xData.UpdateTyped("recId", DoctorObj.recId.ToString(), typeof(oMedicalDoctor), DoctorObj, "pal_", false) == true)
                {
                    Session["DoctorId"] = DoctorObj.recId;
                    Session["Doctor"] = DoctorObj;
                    BindDoctorData();

                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // The email duplicate check runs only on the insert path and is not repeated on
                // update.
                if (xData.VerifyExists("recId", typeof(oMedicalDoctor), "email", txtEmail.Value, "", "", false) == false)
                {
                    SavePageFormValues(ref DoctorObj);
                    // SaveTyped's return value is taken as the new recId. A value of 0 or less
                    // counts as failure, and no message is shown.
                    DoctorObj.recId = xData.SaveTyped("recId", typeof(oMedicalDoctor), DoctorObj, "pal_", false);
                    if (DoctorObj.recId > 0)
                    {
                        Session["DoctorId"] = DoctorObj.recId;
                        // Keeping the saved doctor in session makes a second Save click update it.
                        // For example, a first Save that returns recId 12 makes the next click
                        // call UpdateTyped with "12" instead of inserting again.
                        Session["Doctor"] = DoctorObj;
                        BindDoctorData();
                        pnlResult.Visible = true;
                        lblResult.Text = "your Doctor was created successfully.";
                    }
                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An Doctor with this email already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Shows the practice selector only while the member box is ticked. Hiding the selector does
    /// not change ddPractices' selection, which SavePageFormValues still reads.
    /// </summary>
    protected void chkMember_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (chkMember.Checked)
            {
                pnlPracticeMember.Visible = true;
            }
            else
            {
                pnlPracticeMember.Visible = false;
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Shows the assistant-type selector only while the assistant box is ticked; ddAssistantType is
    /// still parsed on save when the box is unticked.
    /// </summary>
    protected void chkIsAssistant_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (chkIsAssistant.Checked)
            {
                pnlAssistant.Visible = true;
            }
            else
            {
                pnlAssistant.Visible = false;
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Doctors:", MethodInfo.GetCurrentMethod().Name, ex, Session["Doctor"], true);
            Response.Redirect("/error", false);
        }
    }
    #endregion
}
