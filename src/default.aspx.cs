/*
 * Picks the screen whose first column equals the screen query value and loads its user control
 * into phScreen during Init under the fixed ID "screen". The screens table is bound to rptScreens
 * only on the first GET. A missing or unknown screen leaves the placeholder empty, and a load
 * failure is logged before the browser is sent to /error.
 */
using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The start page: lists the screens and shows the one chosen (?screen=name), loaded on every request
/// so that its postbacks reach it.
/// </summary>
public partial class _default : System.Web.UI.Page
{
    #region PROPERTIES

    protected Repeater rptScreens;
    protected PlaceHolder phScreen;

    /// <summary>
    /// Each row holds the query value, the label and the control path; Page_Init reads columns 0
    /// and 2.
    /// </summary>
    private static readonly string[][] screens =
    {
        new[] { "practices", "Practices", "~/controls/medical/practices.ascx" },
        new[] { "doctors", "Doctors", "~/controls/medical/doctors.ascx" },
        new[] { "schemes", "Medical schemes", "~/controls/medical/schemes.ascx" },
        new[] { "medadmins", "Medical administrators", "~/controls/medical/medadmins.ascx" },
        new[] { "tariffs", "Tariff plans", "~/controls/medical/tariffs.ascx" },
        new[] { "procedures", "Procedures", "~/controls/medical/procedures.ascx" },
        new[] { "conditions", "Conditions", "~/controls/medical/conditions.ascx" },
        new[] { "symptoms", "Symptoms", "~/controls/medical/symptoms.ascx" },
        new[] { "traumaticevents", "Traumatic events", "~/controls/medical/traumaticevents.ascx" },
        new[] { "practiceextras", "Practice extras", "~/controls/medical/practiceExtras.ascx" },
        new[] { "icd10", "ICD10 codes", "~/controls/medical/icd10.ascx" },
        new[] { "diagnosis", "Diagnoses", "~/controls/medical/diagnosis.ascx" }
    };

    #endregion

    #region CONTROL EVENTS

    protected void Page_Init(object sender, EventArgs e)
    {
        try
        {
            foreach (string[] screen in screens)
            {
                if (screen[0] == Request.QueryString["screen"])
                {
                    Control control = LoadControl(screen[2]);
                    // A fixed ID keeps the child controls' names (such as screen$txtCode) the same
                    // on each request, so posted values and events map back to them.
                    control.ID = "screen";
                    phScreen.Controls.Add(control);
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Default:", MethodBase.GetCurrentMethod().Name, ex, Request.QueryString["screen"], true);
            // With false the response is not ended here, so the page lifecycle continues after the
            // redirect is set.
            Response.Redirect("/error", false);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            rptScreens.DataSource = screens;
            rptScreens.DataBind();
        }
    }

    #endregion
}
