/*
 * Manages ICD10 records in one user control that switches between a repeater list and an edit
 * form. Handlers read and write records through xData, and PopulatePageFormValues and
 * SavePageFormValues copy fields between a record object and the form. Session["ICD10"] is the
 * shared state that decides what Save does. When it holds a record, Save updates that record; when
 * it is absent, Save inserts a new one after a duplicate-code check. New and Cancel clear the
 * entry, Edit fills it, and a successful save stores the saved record there.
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

public partial class controls_medical_icd10 : System.Web.UI.UserControl
{
    #region "Page Events"

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Only the first request loads the list. Postbacks skip the load, and handlers that
            // change data rebind the list themselves.
            if (!Page.IsPostBack)
            {
                BindICD10Data();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            // Passing false stops Redirect from ending the response with a thread abort, so the
            // redirect is set and the method returns normally.
            Response.Redirect("/error", false);
        }
    }
    protected void btnNewICD10_Click(object sender, EventArgs e)
    {
        try
        {
            // TogglePanels also hides the result panel, which clears any notice left by an earlier
            // save or delete.
            TogglePanels("pnlICD10Page");
            Session["ICD10Id"] = 0;
            // With the ICD10 session entry gone, the next Save takes the insert path. Binding a
            // fresh record blanks the form fields.
            framework_library.utils.disposeSession("ICD10");
            oMedicalICD10 _ICD10 = new oMedicalICD10();
            PopulatePageFormValues(ref _ICD10);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalICD10 _ICD10 = new oMedicalICD10();
        ArrayList _ICD10s = new ArrayList();
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                // CommandArgument carries the record id. A non-numeric value makes Int32.Parse
                // throw and ends in the catch block, and zero or a negative id does nothing.
                int pId = Int32.Parse(((LinkButton)sender).CommandArgument);

                if (pId > 0)
                {
                    Session["ICD10Id"] = pId;

                    // Only the first row is used, and it is kept in session so that Save updates
                    // it. With no rows, the form and session entry stay as they were, but the edit
                    // panel is still shown.
                    _ICD10s = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalICD10), "recId", pId.ToString(), "", "pal_", false);

                    foreach (oMedicalICD10 ICD10Record in _ICD10s)
                    {
                        _ICD10 = ICD10Record;

                        PopulatePageFormValues(ref _ICD10);

                        Session["ICD10"] = _ICD10;
                        break;
                    }
                    TogglePanels("pnlICD10Page");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int pId = Int32.Parse(((LinkButton)sender).CommandArgument);
                // The list is rebound and the message shown only when DeleteTyped returns true.
                // Otherwise the page is left unchanged with no message.
                if (xData.DeleteTyped("recId", pId.ToString(), typeof(oMedicalICD10), "pal_", false) == true)
                {
                    BindICD10Data();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected ICD10 was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["ICD10Id"] = 0;
            framework_library.utils.disposeSession("ICD10");
            BindICD10Data();
            TogglePanels("pnlICD10List");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalICD10 _ICD10 = new oMedicalICD10();
        try
        {
            // A record in session means an existing row is being edited: its fields are
            // overwritten from the form and written back by recId. The duplicate-code check runs
            // only on the insert path.
            if (utils.verifySession("ICD10") == true)
            {
                _ICD10 = (oMedicalICD10)Session["ICD10"];
                SavePageFormValues(ref _ICD10);

                if (xData.UpdateTyped("recId", _ICD10.recId.ToString(), typeof(oMedicalICD10), _ICD10, "pal_", false))
                {
                    Session["ICD10Id"] = _ICD10.recId;
                    Session["ICD10"] = _ICD10;
                    BindICD10Data();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // Inserts only when no row already has the typed icdCode.
                if (!xData.VerifyExists("recId", typeof(oMedicalICD10), "icdCode", txtCode.Value, "", "", false))
                {
                    SavePageFormValues(ref _ICD10);

                    // The return value is taken as the new recId, and only a positive id counts as
                    // success. Storing the record in session makes a second Save click update it:
                    // a returned 42 makes the next save call UpdateTyped with "42".
                    _ICD10.recId = xData.SaveTyped("recId", typeof(oMedicalICD10), _ICD10, "pal_", false);

                    if (_ICD10.recId > 0)
                    {
                        Session["ICD10Id"] = _ICD10.recId;
                        Session["ICD10"] = _ICD10;
                        BindICD10Data();
                        pnlResult.Visible = true;
                        lblResult.Text = "your ICD10 was created successfully.";
                    }

                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An ICD10 with this code already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }

    #endregion

    #region "Methods"

    private void BindICD10Data()
    {
        try
        {
            // The criteria field and value are empty, unlike in the edit lookup, so the call is
            // not narrowed to one recId. icdCode goes in the slot the edit lookup leaves empty.
            ArrayList _ICD10s = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalICD10), "", "", "icdCode", "pal_", false);
            rptICD10.DataSource = _ICD10s;
            rptICD10.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, Session["ICD10"], true);
            Response.Redirect("/error", false);
        }
    }
    private void PopulatePageFormValues(ref oMedicalICD10 _ICD10)
    {
        try
        {
            txtCode.Value = _ICD10.icdCode;
            txtDescription.Value = _ICD10.icdDescription;
            chkActive.Checked = _ICD10.isActive;
            chkExternal.Checked = _ICD10.isExternal;
        }
        catch (Exception ex)
        {
            // Logs with 0 as the context argument instead of the session record.
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    private void SavePageFormValues(ref oMedicalICD10 _ICD10)
    {
        try
        {
            _ICD10.icdCode = txtCode.Value;
            _ICD10.icdDescription = txtDescription.Value;
            _ICD10.isActive = chkActive.Checked;
            _ICD10.isExternal = chkExternal.Checked;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("ICD10:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// An unrecognised name leaves both panels as they are. The result panel is hidden in every
    /// case, so a caller that wants a message must set it after this call.
    /// </summary>
    private void TogglePanels(String panelName)
    {
        switch (panelName)
        {
            case "pnlICD10Page":
                pnlICD10Page.Visible = true;
                pnlICD10List.Visible = false;
                break;
            case "pnlICD10List":
                pnlICD10Page.Visible = false;
                pnlICD10List.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    #endregion
}
