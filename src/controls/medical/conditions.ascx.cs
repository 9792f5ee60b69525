/*
 * Admin user control that lists medical conditions in a repeater and edits one at a time on a form
 * panel, switching between the two panels with TogglePanels. Session["Condition"] holds the record
 * being edited and Session["ConditionId"] its id. btnSave_Click updates when verifySession finds
 * that record and inserts otherwise, so New and Cancel clear it while Edit and a successful insert
 * set it. PopulatePageFormValues and SavePageFormValues copy fields between the form and an
 * oMedicalCondition, and each handler catches its own exceptions, logs them through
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

public partial class controls_medical_conditions : System.Web.UI.UserControl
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
    /// Reloads every condition into the repeater; the handlers call it after each insert, update,
    /// delete or cancel so the list reflects the store.
    /// </summary>
    private void BindConditionData()
    {
        try
        {
            //get the conditions
            ArrayList aList = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalCondition), "", "", "", "pal_", false);
            rptCondition.DataSource = aList;
            rptCondition.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            // Passing false keeps the response open, so the redirect is sent once the page
            // finishes instead of stopping the request at this point.
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Fills both dropdowns from their lookup lists and copies the condition's fields into the
    /// form; New passes a fresh object and Edit passes one loaded from the store.
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalCondition _Condition)
    {
        try
        {
            ArrayList conditionTypes = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalConditionType), "", "", "", "pal_", false);
            ddConditionType.DataSource = conditionTypes;
            ddConditionType.DataTextField = "conditionType";
            ddConditionType.DataValueField = "recId";
            ddConditionType.DataBind();
            ddConditionType.SelectedIndex = 0;
            // Selects the stored type only if a matching item exists: conditionType 3 selects item
            // "3", while a value absent from the list leaves the first item selected rather than
            // letting SelectedValue throw.
            if (ddConditionType.Items.FindByValue(_Condition.conditionType.ToString()) != null) ddConditionType.SelectedValue = _Condition.conditionType.ToString();

            ArrayList patientTypes = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPatientType), "", "", "", "pal_", false);
            ddPatientType.DataSource = patientTypes;
            ddPatientType.DataTextField = "patientType";
            ddPatientType.DataValueField = "recId";
            ddPatientType.DataBind();
            ddPatientType.SelectedIndex = 0;
            if (ddPatientType.Items.FindByValue(_Condition.patientType.ToString()) != null) ddPatientType.SelectedValue = _Condition.patientType.ToString();

            txtCondition.Value = _Condition.condition;
            chkActive.Checked = _Condition.isActive;
            // The integer sequence is shown as text and parsed back in SavePageFormValues.
            txtSequence.Value = _Condition.sequence.ToString();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Copies form input back onto the condition passed by reference; btnSave_Click calls it before
    /// both the update and the insert.
    /// </summary>
    private void SavePageFormValues(ref oMedicalCondition _Condition)
    {
        try
        {
            // Convert.ToInt32 throws FormatException for blank or non-numeric text, e.g. an empty
            // sequence box, which ends up in the catch below.
            _Condition.conditionType = Convert.ToInt32(ddConditionType.SelectedValue);
            _Condition.patientType = Convert.ToInt32(ddPatientType.SelectedValue);
            _Condition.condition = txtCondition.Value;
            _Condition.isActive = chkActive.Checked;
            _Condition.sequence = Convert.ToInt32(txtSequence.Value);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
            // Rethrowing after the redirect lets btnSave_Click's own catch run too, so the update
            // or insert that would follow is skipped.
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
            case "pnlConditionPage":
                pnlConditionPage.Visible = true;
                pnlConditionList.Visible = false;
                break;
            case "pnlConditionList":
                pnlConditionPage.Visible = false;
                pnlConditionList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }


    /// <summary>
    /// Binds the list only on the first request; on postbacks the handlers rebind it after they
    /// change data.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!this.Page.IsPostBack)
            {
                BindConditionData();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// Starts a new record: clearing the session record makes the next save take the insert path in
    /// btnSave_Click.
    /// </summary>
    protected void btnNewCondition_Click(object sender, EventArgs e)
    {
        try
        {
            TogglePanels("pnlConditionPage");
            Session["ConditionId"] = 0;
            framework_library.utils.disposeSession("Condition");
            oMedicalCondition _Condition = new oMedicalCondition();
            PopulatePageFormValues(ref _Condition);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Loads the clicked condition into the form and into session so that the next save updates it.
    /// </summary>
    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalCondition _Condition = new oMedicalCondition();
        ArrayList aList = new ArrayList();

        try
        {
            // An exact type comparison, so only a LinkButton itself passes, not a subclass.
            if (sender.GetType() == typeof(LinkButton))
            {
                // int.Parse throws on a non-numeric CommandArgument, which the catch handles; ids
                // of zero or less are ignored.
                int ConditionId = int.Parse(((LinkButton)sender).CommandArgument);
                if (ConditionId > 0)
                {
                    //get the Condition and bind to session
                    Session["ConditionId"] = ConditionId;
                    aList = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalCondition), "recId", ConditionId.ToString(), "", "pal_", false);
                    // Only the first match is used; if none comes back, the form and
                    // Session["Condition"] keep their earlier contents while the form panel is
                    // still shown.
                    foreach (oMedicalCondition _oCondition in aList)
                    {
                        _Condition = _oCondition;
                        PopulatePageFormValues(ref _Condition);
                        Session["Condition"] = _Condition;
                        break;
                    }

                    TogglePanels("pnlConditionPage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }

    }
    /// <summary>
    /// Deletes the clicked condition by recId and rebinds the list; if DeleteTyped returns false
    /// nothing on the page changes.
    /// </summary>
    protected void lnkRemove_Click(object sender, EventArgs e)
    {

        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int recId = int.Parse(((LinkButton)sender).CommandArgument);
                if (framework_business.xData.DeleteTyped("recId", recId.ToString(), typeof(oMedicalCondition), "pal_", false))
                {
                    BindConditionData();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected Condition was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }

    }
    /// <summary>
    /// Abandons the edit: clears the session record so a later save inserts, and returns to a
    /// refreshed list.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["ConditionId"] = 0;
            framework_library.utils.disposeSession("Condition");
            BindConditionData();
            TogglePanels("pnlConditionList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }
    }
    /// <summary>
    /// On either successful path the record and its id are written back to session, so pressing
    /// Save again updates the same row instead of inserting a second one.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalCondition _Condition = new oMedicalCondition();
        try
        {
            if (framework_library.utils.verifySession("Condition"))
            {
                _Condition = (oMedicalCondition)Session["Condition"];
                SavePageFormValues(ref _Condition);
                //update
                if (framework_business.xData.UpdateTyped("recId", _Condition.recId.ToString(), typeof(oMedicalCondition), _Condition, "pal_", false))
                {
                    Session["ConditionId"] = _Condition.recId;
                    Session["Condition"] = _Condition;
                    BindConditionData();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // Before inserting, checks for an existing condition with the same text in the
                // condition field; a match shows the message below and nothing is saved, while
                // updates skip this check.
                if (!framework_business.xData.VerifyExists("recId", typeof(oMedicalCondition), "condition", txtCondition.Value, "", "", false))
                {
                    SavePageFormValues(ref _Condition);
                    // SaveTyped's return is taken as the new recId and only a positive value
                    // counts as success; otherwise no message is shown.
                    _Condition.recId = framework_business.xData.SaveTyped("recId", typeof(oMedicalCondition), _Condition, "pal_", false);
                    if (_Condition.recId > 0)
                    {
                        Session["ConditionId"] = _Condition.recId;
                        Session["Condition"] = _Condition;
                        BindConditionData();
                        pnlResult.Visible = true;
                        lblResult.Text = "your Condition was created successfully.";
                    }
                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "An Condition with this code already exists on the system";
                }
            }


        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Condition:", MethodInfo.GetCurrentMethod().Name, ex, Session["Condition"], true);
            Response.Redirect("/error", false);
        }
    }

}
