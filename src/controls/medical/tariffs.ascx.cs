/*
 * Manages tariff plans in a user control: a repeater lists the plans, and an edit panel, switched
 * by TogglePanels, creates or updates one plan. Session["Tariff"] holds the plan being edited and
 * decides in btnSave_Click between update and insert, while Session["TariffId"] holds its recId,
 * or 0 when no plan is being edited. Creating a plan calls xData.CreateRatesForPlan with its code,
 * and removing a plan deletes oTariffRate rows by planCode, so the code is what links a plan to
 * its rates. The code box is enabled only while creating a new plan. Each event handler passes
 * failures to exception.HandleException and redirects to /error.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using framework_library;
using framework_business;

using System.Collections;

public partial class controls_medical_tariffs : System.Web.UI.UserControl
{
    private void BindTariffData()
    {
        try
        {
            ArrayList tariffList;
            // Passes "name" as the fifth argument, where the edit and delete lookups pass an empty
            // string, and passes no field filter.
            tariffList = xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "", "", "name", "pal_");
            rptTariffs.DataSource = tariffList;
            rptTariffs.DataBind();
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Copies a plan into the form. The ref parameter is only read here.
    /// </summary>
    private void PopulatePageFormValues(ref oTariffPlan _Tariff)
    {
        try
        {
            txtName.Value = _Tariff.name;
            txtCode.Value = _Tariff.code;
            txtNotes.Value = _Tariff.notes;

            // Setting SelectedValue throws if the indicator's text is not one of ddLiability's
            // values, and the catch then logs and redirects.
            ddLiability.SelectedValue = _Tariff.liableIndicator.ToString();
            chkClaimActive.Checked = _Tariff.claimActivated;
            // The percentages are formatted by decimal.ToString in the current culture, which is
            // the same culture decimal.Parse uses when they are read back.
            txtIHPercent.Value = _Tariff.iHPercent.ToString();
            txtOHPercent.Value = _Tariff.oHPercent.ToString();
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    private void SavePageFormValues(ref oTariffPlan _Tariff)
    {
        try
        {
            _Tariff.name = txtName.Value;
            _Tariff.code = txtCode.Value;
            _Tariff.notes = txtNotes.Value;

            // int.Parse and decimal.Parse throw on empty or non-numeric input, such as a blank
            // txtIHPercent.
            _Tariff.liableIndicator = int.Parse(ddLiability.SelectedValue);
            _Tariff.claimActivated = chkClaimActive.Checked;
            _Tariff.iHPercent = decimal.Parse(txtIHPercent.Value);
            _Tariff.oHPercent = decimal.Parse(txtOHPercent.Value);


        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
            // After logging and setting up the redirect, the exception is rethrown, so the calling
            // handler's catch handles it again and the save call after it does not run.
            throw;
        }
    }

    /// <summary>
    /// Shows exactly one of the tariff list and edit panels, and hides the result message on every
    /// call.
    /// </summary>
    private void TogglePanels(string panelName)
    {
        switch (panelName)
        {
            case "pnlTariffPage":
                pnlTariffPage.Visible = true;
                pnlTariffList.Visible = false;
                break;
            case "pnlTariffList":
                pnlTariffPage.Visible = false;
                pnlTariffList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The repeater is bound only on the first request, not on postbacks.
            if (!this.Page.IsPostBack)
            {
                BindTariffData();
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }
    protected void btnNewTariff_Click(object sender, EventArgs e)
    {
        try
        {
            TogglePanels("pnlTariffPage");
            // Resetting TariffId to 0 and removing Tariff sends the next btnSave_Click down the
            // insert branch.
            Session["TariffId"] = 0;
            utils.disposeSession("Tariff");

            oTariffPlan tariff = new oTariffPlan();

            PopulatePageFormValues(ref tariff);
            // The code can be typed only for a new plan.
            txtCode.Disabled = false;
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oTariffPlan tariff = new oTariffPlan();
        ArrayList tariffList = new ArrayList();

        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                // CommandArgument must hold the plan's recId, and int.Parse throws otherwise. A
                // zero or negative id does nothing.
                int intTariffId = int.Parse(((LinkButton)sender).CommandArgument);
                if (intTariffId > 0)
                {
                    Session["TariffId"] = intTariffId;

                    tariffList = xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "recId", intTariffId.ToString(), "", "pal_");

                    foreach (oTariffPlan t in tariffList)
                    {
                        tariff = t;

                        PopulatePageFormValues(ref tariff);
                        Session["Tariff"] = tariff;
                        break;
                    }

                    // The code is read-only while an existing plan is edited, because rates are
                    // matched to it by planCode.
                    txtCode.Disabled = true;

                    TogglePanels("pnlTariffPage");
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int tariffId = int.Parse(((LinkButton)sender).CommandArgument);

                // The plan is fetched first so its code is known for the rate delete. If no plan
                // has this id, nothing is deleted.
                foreach (oTariffPlan p in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "recId", tariffId.ToString(), "", "pal_"))
                {
                    if (xData.DeleteTyped("recId", tariffId.ToString(), typeof(oTariffPlan), "pal_"))
                    {
                        // Rates are deleted by the plan's code only after the plan itself has been
                        // deleted successfully.
                        xData.DeleteTyped("planCode", p.code, typeof(oTariffRate), "pal_");
                        BindTariffData();
                        pnlResult.Visible = true;
                        lblResult.Text = "the selected tariff was deleted successfully.";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            Session["TariffId"] = 0;
            utils.disposeSession("Tariff");
            BindTariffData();
            TogglePanels("pnlTariffList");
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {

        oTariffPlan tariff = new oTariffPlan();

        try
        {
            if (utils.verifySession("Tariff"))
            {
                //edits
                tariff = (oTariffPlan)Session["Tariff"];
                // The form is applied over the plan held in session, which keeps its recId and
                // code for UpdateTyped.
                SavePageFormValues(ref tariff);

                if (xData.UpdateTyped("recId", tariff.recId.ToString(), typeof(oTariffPlan), tariff, "pal_"))
                {
                    Session["TariffId"] = tariff.recId;
                    Session["Tariff"] = tariff;
                    BindTariffData();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                //new
                if (!xData.VerifyExists("recId", typeof(oTariffPlan), "code", txtCode.Value))
                {
                    // An insert happens only if VerifyExists finds no plan with the typed code.
                    SavePageFormValues(ref tariff);
                    tariff.recId = xData.SaveTyped("recId", typeof(oTariffPlan), tariff, "pal_");
                    if (tariff.recId > 0)
                    {
                        // Only after a positive recId are the plan's rates created from its code
                        // and the code box locked. Because the plan is also stored in session,
                        // later saves go through the update branch.
                        xData.CreateRatesForPlan(tariff.code);
                        Session["TariffId"] = tariff.recId;
                        Session["Tariff"] = tariff;
                        BindTariffData();
                        pnlResult.Visible = true;
                        lblResult.Text = "your Tariff was created successfully.";

                        txtCode.Disabled = true;
                    }
                }
                else
                {
                    // For a duplicate code nothing is saved, and the form stays open showing this
                    // message.
                    pnlResult.Visible = true;
                    lblResult.Text = "A Tariff with this code already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("tariffs", MethodBase.GetCurrentMethod().Name, ex, Session["Tariff"], true);
            Response.Redirect("/error", false);
        }
    }
}
