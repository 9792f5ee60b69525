/*
 * Maintains medical administrator records in one user control that switches between a repeater
 * list and an edit form. Handlers load and save oMedicalAdministrator objects through xData.
 * PopulatePageFormValues and SavePageFormValues move fields between those objects and the form,
 * and they also convert the two dates between text and date values. Session["MedicalAdmin"]
 * decides what Save does: a record held there is updated, and otherwise a new one is inserted if
 * its scheme name is not already taken. New and Cancel clear that entry, Edit fills it, and each
 * successful save stores the saved record in it.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using framework_library;
using framework_business;
using System.Reflection;
public partial class controls_medical_medadmins : System.Web.UI.UserControl
{
    #region "Page Events"

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The list is bound only on the first request. Handlers that change data rebind it
            // themselves.
            if (!Page.IsPostBack)
            {
                BindMedicalAdmins();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, Session["practice"], true);
            // With false, Redirect does not end the response through a thread abort. The redirect
            // is set and the method returns normally.
            Response.Redirect("/error", false);
        }
    }
    protected void btnNewMedicalAdmin_Click(object sender, EventArgs e)
    {
        try
        {
            // TogglePanels also hides the result panel, so an old notice disappears when the form
            // opens.
            TogglePanels("pnlMedicalAdminPage");
            Session["MedicalAdminId"] = 0;
            // Removing the session record sends the next Save down the insert path, and binding a
            // fresh object blanks the form.
            framework_library.utils.disposeSession("MedicalAdmin");
            oMedicalAdministrator _MedicalAdmin = new oMedicalAdministrator();
            PopulatePageFormValues(ref _MedicalAdmin);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalAdministrator _MedicalAdmin = new oMedicalAdministrator();
        ArrayList _MedicalAdmins = new ArrayList();
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                // CommandArgument holds the record id. A non-numeric value throws into the catch
                // block, and an id of zero or less does nothing.
                int pId = Int32.Parse(((LinkButton)sender).CommandArgument);

                if (pId > 0)
                {
                    Session["MedicalAdminId"] = pId;

                    // Only the first matching row is used, and it is kept in session so Save
                    // updates it. If no row matches, the form and session entry keep their
                    // previous contents, but the edit panel is still shown.
                    _MedicalAdmins = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalAdministrator), "recId", pId.ToString(), "", "pal_", false);

                    foreach (oMedicalAdministrator MedicalAdminRecord in _MedicalAdmins)
                    {
                        _MedicalAdmin = MedicalAdminRecord;

                        PopulatePageFormValues(ref _MedicalAdmin);

                        Session["MedicalAdmin"] = _MedicalAdmin;
                        break;
                    }
                    TogglePanels("pnlMedicalAdminPage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["MedicalAdminId"] = 0;
            framework_library.utils.disposeSession("MedicalAdmin");
            // Rebinding here makes the list show any saves made while the form was open, before
            // the list panel becomes visible again.
            BindMedicalAdmins();
            TogglePanels("pnlMedicalAdminList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalAdministrator _MedicalAdmin = new oMedicalAdministrator();
        try
        {
            // A session record means an existing row is being edited. The form overwrites its
            // fields and the row is written back by recId, with no scheme-name check on this path.
            if (utils.verifySession("MedicalAdmin") == true)
            {
                _MedicalAdmin = (oMedicalAdministrator)Session["MedicalAdmin"];
                SavePageFormValues(ref _MedicalAdmin);

                if (xData.UpdateTyped("recId", _MedicalAdmin.recId.ToString(), typeof(oMedicalAdministrator), _MedicalAdmin, "pal_", false))
                {
                    Session["MedicalAdminId"] = _MedicalAdmin.recId;
                    Session["MedicalAdmin"] = _MedicalAdmin;
                    BindMedicalAdmins();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // Uniqueness is tested on medSchemeName, using the scheme name box. A match skips
                // the insert and shows the message below.
                if (!xData.VerifyExists("recId", typeof(oMedicalAdministrator), "medSchemeName", txtMedicalSchemeName.Value, "", "", false))
                {
                    SavePageFormValues(ref _MedicalAdmin);

                    // The returned value becomes the recId, and success means a positive id. Once
                    // the record is in session, a second Save click updates it instead of
                    // inserting a duplicate.
                    _MedicalAdmin.recId = xData.SaveTyped("recId", typeof(oMedicalAdministrator), _MedicalAdmin, "pal_", false);

                    if (_MedicalAdmin.recId > 0)
                    {
                        Session["MedicalAdminId"] = _MedicalAdmin.recId;
                        Session["MedicalAdmin"] = _MedicalAdmin;
                        BindMedicalAdmins();
                        pnlResult.Visible = true;
                        lblResult.Text = "your MedicalAdmin was created successfully.";
                    }

                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An Medical Admin with this code already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, Session["practice"], true);
            Response.Redirect("/error", false);
        }
    }

    #endregion

    #region "Methods"

    private void BindMedicalAdmins()
    {
        try
        {
            // No criteria field or value is given, so the call is not narrowed to one recId as in
            // the edit lookup. medSchemeName fills the slot the edit lookup leaves empty.
            ArrayList _MedicalAdmins = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalAdministrator), "", "", "medSchemeName", "pal_", false);
            rptMedicalAdmins.DataSource = _MedicalAdmins;
            rptMedicalAdmins.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }
    private void PopulatePageFormValues(ref oMedicalAdministrator _MedicalAdmin)
    {
        try
        {
            txtMedicalSchemeName.Value = _MedicalAdmin.medSchemeName;
            txtAdministratorName.Value = _MedicalAdmin.administratorName;
            txtDSCode.Value = _MedicalAdmin.msDestinationCode;
            txtQEDICode.Value = _MedicalAdmin.msQEDICode;
            chkMSVAllowed.Checked = _MedicalAdmin.msMSVAllowed;
            chkReversalAllowed.Checked = _MedicalAdmin.msReversalAllowed;
            // Dates are written day first, with a two-digit day and month and a four-digit year.
            // SavePageFormValues later hands this same text to formatStringToDate, so a change to
            // this format changes what that helper receives.
            txtDateUpdated.Value = _MedicalAdmin.dateUpdated.ToString("dd/MM/yyyy");
            txtEndDate.Value = _MedicalAdmin.msEndDate.ToString("dd/MM/yyyy");
        }
        catch (Exception ex)
        {
            // Logs with 0 as its context argument rather than the practice session value the
            // handlers pass.
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    private void SavePageFormValues(ref oMedicalAdministrator _MedicalAdmin)
    {
        try
        {
            _MedicalAdmin.medSchemeName = txtMedicalSchemeName.Value;
            _MedicalAdmin.administratorName = txtAdministratorName.Value;
            _MedicalAdmin.msDestinationCode = txtDSCode.Value;
            _MedicalAdmin.msQEDICode = txtQEDICode.Value;
            _MedicalAdmin.msMSVAllowed = chkMSVAllowed.Checked;
            _MedicalAdmin.msReversalAllowed = chkReversalAllowed.Checked;
            // The typed date text goes through formatStringToDate. Any exception it raises is
            // handled by the catch below.
            _MedicalAdmin.dateUpdated = framework_library.utils.formatStringToDate(txtDateUpdated.Value);
            _MedicalAdmin.msEndDate = framework_library.utils.formatStringToDate(txtEndDate.Value);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("MedicalAdmins:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
            // After logging and setting the redirect, the exception is rethrown to btnSave_Click,
            // whose own catch logs it again. Because of the rethrow, UpdateTyped or SaveTyped
            // never runs with fields only partly copied from the form.
            throw;
        }
    }
    /// <summary>
    /// An unknown name changes neither panel. The result panel is always hidden, so callers set any
    /// message after calling this.
    /// </summary>
    private void TogglePanels(String panelName)
    {
        switch (panelName)
        {
            case "pnlMedicalAdminPage":
                pnlMedicalAdminPage.Visible = true;
                pnlMedicalAdminList.Visible = false;
                break;
            case "pnlMedicalAdminList":
                pnlMedicalAdminPage.Visible = false;
                pnlMedicalAdminList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    #endregion
}
