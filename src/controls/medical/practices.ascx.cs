/*
 * Admin user control that lists practices in a repeater and edits one practice's contact, postal,
 * banking and VAT details on a form panel, switching panels with TogglePanels. Session["Practice"]
 * holds the practice being edited and Session["PracticeId"] its id. btnSave_Click updates when
 * verifySession finds that record and inserts otherwise, so New and Cancel clear it while Edit and
 * a successful insert set it. PopulatePageFormValues and SavePageFormValues copy fields between
 * the form and an oMedicalPractice, and each handler catches its own exceptions, logs them with
 * HandleException and redirects to /error.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class controls_medical_practices : System.Web.UI.UserControl
{
    /// <summary>
    /// Typed access to the request's profile; the cast throws InvalidCastException if
    /// Context.Profile is not a DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Reloads all practices into the repeater; called on first load and after each insert, update,
    /// delete or cancel.
    /// </summary>
    private void BindPracticeData()
    {
        try
        {           
            //get the practices
            ArrayList aList = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "", "", "name", "pal_", false);
            rptPractices.DataSource = aList;
            rptPractices.DataBind();
            
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            // With false the response is not ended here, so the redirect takes effect once the
            // page finishes processing.
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Copies every stored field into the form; on New it runs on a fresh oMedicalPractice, so the
    /// form shows that object's default values.
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalPractice _Practice)
    {
        try
        {
            txtName.Value = _Practice.name;
            txtDescription.Value = _Practice.description;
            txtQualifications.Value = _Practice.qualifications;
            txtTel.Value = _Practice.tel;
            txtFax.Value = _Practice.fax;
            txtMobile.Value = _Practice.mobile;
            txtEmail.Value = _Practice.email;
            txtPracNo.Value = _Practice.practiceNo;
            txtHPCSANo.Value = _Practice.HPCSANo;
            txtPostal1.Value = _Practice.postal1;
            txtPostal2.Value = _Practice.postal2;
            txtPostal3.Value = _Practice.postal3;
            txtPostalCode.Value = _Practice.postalCode;
            txtBank.Value = _Practice.bank;
            txtBranch.Value = _Practice.branch;
            txtBranchCode.Value = _Practice.branchCode;
            txtAccountNo.Value = _Practice.accountNo;
            txtAccountType.Value = _Practice.accountType;
            txtIncNumber.Value = _Practice.incNum;
            chkASTPaymentExVat.Checked = _Practice.isAstPaymentExVat;
            // The integer VAT rate is shown as text and parsed back in SavePageFormValues.
            txtVatRate.Value = _Practice.vatRate.ToString();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Copies form input back onto the practice passed by reference; btnSave_Click calls it before
    /// both the update and the insert.
    /// </summary>
    private void SavePageFormValues(ref oMedicalPractice _Practice)
    {
        try
        {
            _Practice.name = txtName.Value;
            _Practice.description = txtDescription.Value;
            _Practice.qualifications = txtQualifications.Value;
            _Practice.tel = txtTel.Value;
            _Practice.fax = txtFax.Value;
            _Practice.mobile = txtMobile.Value;
            _Practice.email = txtEmail.Value;
            _Practice.practiceNo = txtPracNo.Value;
            _Practice.HPCSANo = txtHPCSANo.Value;
            _Practice.postal1 = txtPostal1.Value;
            _Practice.postal2 = txtPostal2.Value;
            _Practice.postal3 = txtPostal3.Value;
            _Practice.postalCode = txtPostalCode.Value;
            _Practice.bank = txtBank.Value;
            _Practice.branch = txtBranch.Value;
            _Practice.branchCode = txtBranchCode.Value;
            _Practice.accountNo = txtAccountNo.Value;
            _Practice.accountType = txtAccountType.Value;
            _Practice.incNum = txtIncNumber.Value;
            _Practice.isAstPaymentExVat = chkASTPaymentExVat.Checked;
            int parseResult = 0;
            // Only whole numbers pass: "15" stores 15, while "15.5" or a blank box throws, and the
            // catch below logs and rethrows it.
            if (!int.TryParse(txtVatRate.Value, out parseResult)) throw new Exception("Invalid VAT Rate.");
            _Practice.vatRate = parseResult;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
            // Rethrowing after the redirect lets btnSave_Click's own catch run as well, so the
            // update or insert that would follow does not happen.
            throw;
        }
    }
    /// <summary>
    /// Shows either the form or the list panel and always hides the result message; an unrecognised
    /// name changes only pnlResult.
    /// </summary>
    private void TogglePanels(String panelName)
    {
        switch (panelName)
        {
            case "pnlPracticePage":
                pnlPracticePage.Visible = true;
                pnlPracticeList.Visible = false;
                break;
            case "pnlPracticeList":
                pnlPracticePage.Visible = false;
                pnlPracticeList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }


    /// <summary>
    /// Binds the list only on the first request; on postbacks the handlers rebind it after changing
    /// data.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!this.Page.IsPostBack)
            {
                BindPracticeData();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Starts a new practice: clearing the session record sends the next save down the insert path.
    /// </summary>
    protected void btnNewPractice_Click(object sender, EventArgs e)
    {
        try
        {
            TogglePanels("pnlPracticePage");
            Session["PracticeId"] = 0;
            framework_library.utils.disposeSession("Practice");
            oMedicalPractice _Practice = new oMedicalPractice();
            PopulatePageFormValues(ref _Practice);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Loads the clicked practice into the form and session so that the next save updates it in
    /// place.
    /// </summary>
    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalPractice _Practice = new oMedicalPractice();
        ArrayList aList = new ArrayList();

        try
        {
            // An exact type comparison, so only a LinkButton itself passes, not a subclass.
            if (sender.GetType() == typeof(LinkButton))
            {
                // int.Parse throws on a non-numeric CommandArgument, which the catch handles; ids
                // of zero or less are ignored.
                int PracticeId = int.Parse(((LinkButton)sender).CommandArgument);
                if (PracticeId > 0)
                {
                    //get the Practice and bind to session
                    Session["PracticeId"] = PracticeId;
                    aList = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "recId", PracticeId.ToString(), "", "pal_", false);
                    // Only the first match is used; if nothing comes back, the form and
                    // Session["Practice"] keep whatever they held before, yet the form panel is
                    // still shown.
                    foreach (oMedicalPractice _oPractice in aList)
                    {
                        _Practice = _oPractice;
                        PopulatePageFormValues(ref _Practice);
                        Session["Practice"] = _Practice;
                        break;
                    }
                    
                    TogglePanels("pnlPracticePage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }

    }
    /// <summary>
    /// Deletes the clicked practice by recId and rebinds the list; a false return from DeleteTyped
    /// leaves the page unchanged.
    /// </summary>
    protected void lnkRemove_Click(object sender, EventArgs e)
    {

        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int recId = int.Parse(((LinkButton)sender).CommandArgument);
                if (framework_business.xData.DeleteTyped("recId", recId.ToString(), typeof(oMedicalPractice), "pal_", false))
                {
                    BindPracticeData();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected Practice was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }

    }
    /// <summary>
    /// Abandons the edit: clears the session record so a later save inserts, then shows the
    /// refreshed list.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["PracticeId"] = 0;
            framework_library.utils.disposeSession("Practice");
            BindPracticeData();
            TogglePanels("pnlPracticeList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalPractice _Practice = new oMedicalPractice();
        try
        {
            // A record put in session by Edit or by an earlier insert is updated in place; without
            // one the branch below inserts.
            if (framework_library.utils.verifySession("Practice"))
            {
                _Practice = (oMedicalPractice)Session["Practice"];
                SavePageFormValues(ref _Practice);
                //update
                if (framework_business.xData.UpdateTyped("recId", _Practice.recId.ToString(), typeof(oMedicalPractice), _Practice,"pal_",false))
                {
                    Session["PracticeId"] = _Practice.recId;
                    Session["Practice"] = _Practice;
                    BindPracticeData();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // New practices are checked for an existing record with the same email; a match
                // shows the message below and nothing is saved, while updates skip this check.
                if (!framework_business.xData.VerifyExists("recId", typeof(oMedicalPractice), "email", txtEmail.Value, "", "",false))
                {
                    SavePageFormValues(ref _Practice);
                    // SaveTyped's return becomes the new recId and only a positive value counts as
                    // success; otherwise no message is shown and the session is left as it was.
                    _Practice.recId = framework_business.xData.SaveTyped("recId", typeof(oMedicalPractice), _Practice,"pal_",false);
                    if (_Practice.recId > 0)
                    {
                        Session["PracticeId"] = _Practice.recId;
                        Session["Practice"] = _Practice;
                        BindPracticeData();
                        pnlResult.Visible = true;
                        lblResult.Text = "your Practice was created successfully.";
                    }
                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An Practice with this email already exists on the system";
                }
            }


        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Practices:", MethodInfo.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

}
