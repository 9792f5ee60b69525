/*
 * Maintains a list of medical procedures in one user control, with a list panel and an edit form
 * that creates, updates or deletes records through framework_business.xData. The edit form's state
 * lives in session: "Procedure" holds the loaded or newly saved object and decides whether Save
 * updates or inserts, and "Macro" holds a DataTable of component procedures that is edited in
 * memory and only written back as a delimited string on Save. New and Edit must bind the macro
 * dropdown before filling the form, because macro row descriptions are looked up from that
 * dropdown's items. Tariff plans and their per-procedure rates are read and updated alongside the
 * procedure, and every handler catches its own exceptions, logs them and redirects to /error.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

public partial class controls_medical_procedures : System.Web.UI.UserControl
{
    #region PROPERTIES

    /// <summary>
    /// The Profile property.
    /// </summary>
    /// <value>The profile.</value>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // Casts the context profile to the default profile type so members of the control can use
        // it typed; the cast throws if the context holds a different profile class.
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// The ApplicationInstance property.
    /// </summary>
    /// <value>The application instance.</value>
    protected new ASP.global_asax ApplicationInstance
    {
        // Gives typed access to the running global.asax instance by casting the context's
        // application instance.
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    #region METHODS

    /// <summary>
    /// Bind Procedure List Data
    /// </summary>
    private void BindProcedureData()
    {
        // On any failure the exception is logged with the session procedure and the browser is
        // sent to /error; passing false to Redirect lets the rest of the page lifecycle run rather
        // than ending the response, a pattern every handler below repeats.
        try
        {
            // Reads oMedicalProcedure records with empty criteria fields and binds them straight
            // to the procedure list repeater.
            ArrayList al = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "", "", "code", "pal_", false);
            rptProcedures.DataSource = al;
            rptProcedures.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Binds the macro procedure data.
    /// </summary>
    private void BindMacroProcedures()
    {
        try
        {
            // Clearing items and selection first stops a repeated call, from both New and Edit,
            // from appending a second copy of the list.
            ddMacroProcedure.Items.Clear();
            ddMacroProcedure.ClearSelection();
            // Loads the procedure table as a DataTable, not a typed list, so rows can be removed
            // and a computed column added before binding.
            DataTable dt = framework_business.xData.GetDynamicTable("recId", typeof(oMedicalProcedure),
                "code", "pal_", null, false);
            //remove macro procedures as these cannot have macro procedures themselves.
            for (int i = (dt.Rows.Count - 1); i >= 0; i--)
            {
                // Walks the rows backwards so RemoveAt does not shift an unvisited row into the
                // current index and skip it.
                if (dt.Rows[i]["codeType"].ToString() == ((int)framework_library.enums.procedureCodeType.Macro).ToString())
                    dt.Rows.RemoveAt(i);
            }
            // The expression column joins code and description, so a row with code "A1" and
            // description "Test" shows as "A1 - Test"; btnAddMacroProcedure_Click later tests
            // these texts by their leading code.
            dt.Columns.Add(new DataColumn("TextField", System.Type.GetType("System.String"), "code + ' - ' + description"));
            ddMacroProcedure.DataSource = dt;
            ddMacroProcedure.DataTextField = "TextField";
            ddMacroProcedure.DataValueField = "recId";
            ddMacroProcedure.DataBind();

            // Fires the selection handler by hand so the rate box is filled for whichever item the
            // rebound list now has selected.
            ddMacroProcedure_SelectedIndexChanged(null, null);
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Populate the Tariff Plans section for Tariff Rates per Procedure
    /// </summary>
    private void BindTariffs()
    {
        try
        {
            // Plans bind with code as the value and name as the text; the code is what
            // populateRateFromTariff and btnApplyRate_Click pass on as the plan code.
            ArrayList al = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "", "", "name", "pal_", false);
            ddTariffPlans.DataSource = al;
            ddTariffPlans.DataValueField = "code";
            ddTariffPlans.DataTextField = "name";
            ddTariffPlans.DataBind();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Populate the Page Form Field values
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalProcedure _Procedure)
    {
        try
        {
            //Procedure
            txtCode.Value = _Procedure.code;
            // Copies the procedure's stored fields into the form inputs; ddCodeTypes.SelectedValue
            // throws if the code type has no matching item, which lands in the catch below.
            txtDescription.Value = _Procedure.description;
            txtAbbreviation.Value = _Procedure.procedureAbbreviation;
            ddCodeTypes.SelectedValue = _Procedure.codeType.ToString();
            txtComments.Value = _Procedure.comments;
            txtNAPPI.Value = _Procedure.nappi;
            txtNAPPISuffix.Value = _Procedure.nappiSuffix;

            txtICD1.Value = _Procedure.icd1;
            txtICD2.Value = _Procedure.icd2;
            txtICD3.Value = _Procedure.icd3;
            txtICD4.Value = _Procedure.icd4;

            chkClaimActive.Checked = _Procedure.claimActive;
            chkNonSurgical.Checked = _Procedure.nonSurgical;
            chkAdditionalDescription.Checked = _Procedure.additionalDescription;

            //modifier
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Modifier)
            {
                // Only modifier-type procedures show their stored modifier, formatted as a
                // decimal; every other type shows "0" so the hidden input holds no stale value.
                txtModifier.Value = framework_library.utils.returnFormattedDecimal(Convert.ToString(_Procedure.modifier), false);
            }
            else
                txtModifier.Value = "0";

            //consumable
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Consumable)
            {
                // An empty consumable code leaves the dropdown's current selection untouched
                // rather than selecting a blank value.
                if (_Procedure.consumableCode != string.Empty)
                    ddConsumableCode.SelectedValue = _Procedure.consumableCode;
            }
            else
                _Procedure.consumableCode = string.Empty;

            // Holds the macro rows in the same five-column layout that btnAddMacroProcedure_Click
            // builds, so both paths can share Session["Macro"].
            DataTable dt = new DataTable();
            dt.Columns.Add("id");
            dt.Columns.Add("procedureId");
            dt.Columns.Add("description");
            dt.Columns.Add("quantity");
            dt.Columns.Add("rate");
           
            //macro procedures
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Macro)
            {
                chkUseMacroRate.Checked = _Procedure.useMacroRate;
                // The stored macro string is comma-separated entries of procedureId|quantity|rate,
                // so "12|2|150,15|1|0" gives two rows with ids 0 and 1.
                foreach(string s in _Procedure.macroProcedures.Split(new char[] { ',' })){
                    // An entry with any other field count, including the single empty entry an
                    // empty string yields, is skipped.
                    string[] mproc = s.Split(new char[] { '|' });
                    // has to have exactly 3 columns to be valid
                    if (mproc.Length == 3) 
                    {
                        string procedureId = mproc[0];
                        string qty = mproc[1];
                        string rate = mproc[2];
                        string mrDescription="";

                        // Descriptions come from ddMacroProcedure, so BindMacroProcedures must
                        // already have run; an id missing from that list gets an empty
                        // description.
                        if (ddMacroProcedure.Items.FindByValue(procedureId) != null)
                        {
                            mrDescription = ddMacroProcedure.Items.FindByValue(procedureId).Text;
                        }


                        DataRow dr = dt.NewRow();
                        // The row id is the count before adding, giving 0, 1, 2 and so on;
                        // lnkRemoveMacro_Click and lnkEditMacro_Click find rows by this id.
                        dr["id"] = dt.Rows.Count;
                        dr["procedureId"] = procedureId;
                        dr["description"] = mrDescription;
                        dr["quantity"] = qty;
                        dr["rate"] = rate;

                        dt.Rows.Add(dr);
                    }
                }
                // Session["Macro"] is set only for macro types; for other types the empty table is
                // bound below but session is left as it was.
                Session["Macro"] = dt;
            }

            rptMacroProcedures.DataSource = dt;
            rptMacroProcedures.DataBind();

        }
        catch (Exception ex)
        {
            // Unlike most handlers, this one logs 0 instead of the session procedure as the
            // context object.
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Save the values from the page form to an oMedicalProcedure object
    /// </summary>
    private void SavePageFormValues(ref oMedicalProcedure _Procedure)
    {
        try
        {
            //Procedure
            _Procedure.code = txtCode.Value;
            // Copies the form inputs back onto the procedure object; int.Parse throws if
            // ddCodeTypes has no numeric selection, which is caught below.
            _Procedure.description = txtDescription.Value;
            _Procedure.procedureAbbreviation = txtAbbreviation.Value;
            _Procedure.codeType = int.Parse(ddCodeTypes.SelectedValue);
            _Procedure.comments = txtComments.Value;
            _Procedure.nappi = txtNAPPI.Value;
            _Procedure.nappiSuffix = txtNAPPISuffix.Value;

            // stockType takes the same dropdown value as codeType.
            _Procedure.stockType = int.Parse(ddCodeTypes.SelectedValue);
            _Procedure.icd1 = txtICD1.Value;
            _Procedure.icd2 = txtICD2.Value;
            _Procedure.icd3 = txtICD3.Value;
            _Procedure.icd4 = txtICD4.Value; 

            _Procedure.claimActive = chkClaimActive.Checked;
            _Procedure.nonSurgical = chkNonSurgical.Checked;
            _Procedure.additionalDescription = chkAdditionalDescription.Checked;
            // When the additional-description box is ticked, a fixed tilde-separated list of four
            // options is stored; unticking clears it.
            if (_Procedure.additionalDescription)
                _Procedure.additionalDescriptionOptions = "Subscapularis~Supraspinatus~Infraspinatus~Teres minor";
            else
                _Procedure.additionalDescriptionOptions = "";

            //modifier
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Modifier)
            {
                decimal modPercent;
                // A modifier that does not parse stays 0, since TryParse sets its output to zero
                // on failure.
                decimal.TryParse(txtModifier.Value, out modPercent);
                _Procedure.modifier = modPercent;
            }
            else
                _Procedure.modifier = 0;

            //consumable
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Consumable)
                _Procedure.consumableCode = ddConsumableCode.SelectedValue;
            else
                _Procedure.consumableCode = string.Empty;

            //macro proc
            string paramList = string.Empty;
            // paramList stays empty for every non-macro type, so saving such a procedure clears
            // any macro string it held.
            if (_Procedure.codeType == (int)framework_library.enums.procedureCodeType.Macro)
            {
                _Procedure.useMacroRate = chkUseMacroRate.Checked;
                // Without a "Macro" session entry a macro procedure is saved with an empty
                // component list.
                if (framework_library.utils.verifySession("Macro"))
                {
                    DataTable dt = (DataTable)Session["Macro"];
                    if (dt != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string _procedureId = dr["procedureId"].ToString();
                            int qty = 0;
                            // Quantities that fail to parse become 0 and are then raised to 1
                            // below; rates that fail to parse become 0, so a row with quantity "0"
                            // and rate "x" is written as "12|1|0".
                            int.TryParse(dr["quantity"].ToString(), out qty);
                            decimal rate = 0;
                            decimal.TryParse(dr["rate"].ToString(), out rate);

                            // Builds the same comma and pipe format that PopulatePageFormValues
                            // splits apart, without a leading comma on the first entry.
                            if (paramList == string.Empty)
                                paramList = _procedureId + "|" + (qty < 1 ? 1 : qty).ToString() + "|" + rate.ToString();
                            else
                                paramList = paramList + "," + _procedureId + "|" + (qty < 1 ? 1 : qty).ToString() + "|" + rate.ToString();
                        }
                    }
                }
            }
            _Procedure.macroProcedures = paramList;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Toggle the Visible property between the panels
    /// </summary>
    private void TogglePanels(string panelName)
    {
        // Shows exactly one of the form and list panels; an unknown name leaves both as they are,
        // while the result message is hidden in every case.
        switch (panelName)
        {
            case "pnlProcedurePage":
                pnlProcedurePage.Visible = true;
                pnlProcedureList.Visible = false;
                break;
            case "pnlProcedureList":
                pnlProcedurePage.Visible = false;
                pnlProcedureList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    /// <summary>
    /// Populate the rate field from the Tariff Rates table
    /// </summary>
    private void populateRateFromTariff()
    {
        // Looks up the rate for the selected plan and the current procedure code and shows it
        // formatted in txtRate.
        try
        {
            // Needs both a selected plan and a non-empty code; otherwise txtRate keeps whatever it
            // held.
            if (ddTariffPlans.SelectedValue != null && ddTariffPlans.SelectedValue != string.Empty && txtCode.Value!=string.Empty)
            {
                string planCode = ddTariffPlans.SelectedValue;
                // The two criteria field names and their values are each joined by commas, so plan
                // "P1" and code "A1" send "planCode,procedureCode" with "P1,A1".
                ArrayList Tariffs = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffRate),
                    "planCode,procedureCode", planCode + "," + txtCode.Value, "", "pal_", false);
                foreach (oTariffRate o in Tariffs)
                {
                    txtRate.Value = framework_library.utils.returnFormattedDecimal(Convert.ToString(o.rate), false);
                    // Only the first matching rate is shown; with no match txtRate is left
                    // unchanged.
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Sets the display options for the tabs based on the code type.
    /// </summary>
    private void SetCodeTypeDisplay()
    {
        // Turns the settings panels on or off to suit the chosen code type.
        try
        {
            // The use-macro-rate checkbox is hidden first and only turned back on for type "3", so
            // any other value, including one with no case, leaves it hidden.
            chkUseMacroRate.Visible = false;
            switch (ddCodeTypes.SelectedValue)
            {
                // Each known type shows at most one settings panel: "1" consumable, "2" modifier,
                // "3" macro; a value with no case leaves the panels as they were.
                case "0":
                    //standard proc will hide all settings panels.
                    pnlConsumable.Visible = false;
                    pnlModifier.Visible = false;
                    pnlMakroProcedures.Visible = false;
                    break;
                case "1":
                    pnlConsumable.Visible = true;
                    pnlModifier.Visible = false;
                    pnlMakroProcedures.Visible = false;
                    break;
                case "2":
                    pnlConsumable.Visible = false;
                    pnlModifier.Visible = true;
                    pnlMakroProcedures.Visible = false;
                    break;
                case "3":
                    pnlConsumable.Visible = false;
                    pnlModifier.Visible = false;
                    pnlMakroProcedures.Visible = true;
                    chkUseMacroRate.Visible = true;
                    break;
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }
    #endregion

    #region CONTROL EVENTS

    /// <summary>
    /// Page Load event of the control
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Binding runs only on the first request so that postbacks do not rebind the list and
            // tariff dropdown.
            if (!Page.IsPostBack)
            {
                BindProcedureData();
                BindTariffs();
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// New Procedure Button control event
    /// </summary>
    protected void btnNewProcedure_Click(object sender, EventArgs e)
    {
        // Resets the form for a new record: with session "Procedure" cleared, btnSave_Click takes
        // its insert branch.
        try
        {
            //make sure Macro records are removed from datasource   
            framework_library.utils.disposeSession("Macro");
            //hide/show panels
            TogglePanels("pnlProcedurePage");

            //new object
            Session["ProcedureId"] = 0;
            // ProcedureId is set to 0 and the stored procedure removed before a blank
            // oMedicalProcedure is put through the normal populate path.
            framework_library.utils.disposeSession("Procedure");
            oMedicalProcedure _Procedure = new oMedicalProcedure();
            // The macro dropdown is bound before populating, the order PopulatePageFormValues
            // relies on for descriptions.
            BindMacroProcedures();
            PopulatePageFormValues(ref _Procedure);
            SetCodeTypeDisplay();
            // The code box is editable only for new records; Edit and a successful create disable
            // it, since tariff rates are keyed on the code.
            txtCode.Disabled = false;
            // Rates are hidden until the record exists, because rate rows are created only after
            // the first save.
            pnlRates.Visible = false;
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Edit Link Button received an edit event command
    /// </summary>
    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        oMedicalProcedure _Procedure = new oMedicalProcedure();
        ArrayList al = new ArrayList();
        try
        {
            // Only LinkButton senders are handled; the record id comes from the button's
            // CommandArgument, and a non-numeric value throws into the catch.
            if (sender.GetType() == typeof(LinkButton))
            {
                int id = int.Parse(((LinkButton)sender).CommandArgument);
                if (id > 0)
                {
                    // ProcedureId is stored before the lookup, so it is set even if no record
                    // comes back.
                    Session["ProcedureId"] = id;
                    al = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "recId", id.ToString(), "", "pal_", false);
                    // Only the first matching record is used; Session["Procedure"] is set only
                    // when one is found, which is what makes a later Save an update.
                    foreach (oMedicalProcedure o in al)
                    {
                        _Procedure = o;
                        // The order matters: the dropdown must be bound before populating, and
                        // populating must run before the rate lookup and display setup because
                        // both read the form inputs it fills.
                        BindMacroProcedures();
                        PopulatePageFormValues(ref _Procedure);
                        populateRateFromTariff();
                        SetCodeTypeDisplay();
                        txtCode.Disabled = true;
                        pnlRates.Visible = true;
                        Session["Procedure"] = _Procedure;
                        break;
                    }
                    //are we viewing?
                    TogglePanels("pnlProcedurePage");
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Remove Link Button received an Remove event command
    /// </summary>
    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int id = int.Parse(((LinkButton)sender).CommandArgument);
                // Loads the procedure first because its tariff rates are deleted by procedure
                // code, not by record id.
                ArrayList al = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "recId", id.ToString(), "", "pal_", false);
                foreach (oMedicalProcedure o in al)
                {
                    // Rates are deleted first; the procedure is deleted only if that call returns
                    // true, and the list is refreshed and success shown only when both succeed.
                    if (framework_business.xData.DeleteTyped("procedureCode", o.code, typeof(oTariffRate), "pal_", false))
                    {
                        if (framework_business.xData.DeleteTyped("recId", id.ToString(), typeof(oMedicalProcedure), "pal_", false))
                        {
                            BindProcedureData();
                            pnlResult.Visible = true;
                            lblResult.Text = "the selected Procedure was deleted successfully.";
                        }
                    }
                }

            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Cancel button control event
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Drops all edit state so the next New or Edit starts clean, then refreshes and shows
            // the list.
            Session["ProcedureId"] = 0;
            framework_library.utils.disposeSession("Procedure");
            framework_library.utils.disposeSession("Macro");
            BindProcedureData();
            TogglePanels("pnlProcedureList");
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Save button control event
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        oMedicalProcedure _Procedure = new oMedicalProcedure();
        try
        {
            // A procedure in session means an edit is in progress, so the form is applied to that
            // object and updated by its recId.
            if (framework_library.utils.verifySession("Procedure"))
            {
                //update existing record
                _Procedure = (oMedicalProcedure)Session["Procedure"];
                SavePageFormValues(ref _Procedure);
                //save the procedure object
                if (framework_business.xData.UpdateTyped("recId", _Procedure.recId.ToString(), typeof(oMedicalProcedure),
                    _Procedure, "pal_", false))
                {
                    // The updated object is written back to session so further saves keep updating
                    // the same record.
                    Session["ProcedureId"] = _Procedure.recId;
                    Session["Procedure"] = _Procedure;
                    BindProcedureData();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // A new procedure is inserted only if no record already has the entered code;
                // otherwise the duplicate message is shown and nothing is written.
                if (!framework_business.xData.VerifyExists("recId", typeof(oMedicalProcedure), "code", txtCode.Value, "", "", false))
                {
                    //create new
                    SavePageFormValues(ref _Procedure);
                    //save the procedure object
                    _Procedure.recId = framework_business.xData.SaveTyped("recId", typeof(oMedicalProcedure),
                        _Procedure, "pal_", false);
                    // SaveTyped returns the new record id; a value of 0 or less is treated as
                    // failure and the remaining steps are skipped without a message.
                    if (_Procedure.recId > 0)
                    {
                        //add tariff procedures as well
                        ArrayList TariffPlan = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "", "", "code", "pal_", false);
                        // Each tariff plan gets a rate row for the new code starting at 0, so the
                        // rates panel has a row to update for every plan.
                        ArrayList TariffRates = new ArrayList();
                        foreach (oTariffPlan o in TariffPlan)
                        {
                            oTariffRate orate = new oTariffRate();
                            orate.planCode = o.code;
                            orate.procedureCode = _Procedure.code;
                            orate.rate = 0;
                            TariffRates.Add(orate);
                        }
                        // The collection save is skipped when there are no tariff plans.
                        if (TariffRates.Count > 0)
                        {
                            framework_business.xData.SaveTypedCollection("recId", typeof(oTariffRate), TariffRates, "pal_", false);
                        }

                        //save procedure objects
                        Session["ProcedureId"] = _Procedure.recId;
                        // Storing the new object in session turns the next Save into an update
                        // instead of a second insert.
                        Session["Procedure"] = _Procedure;
                        BindProcedureData();
                        pnlRates.Visible = true;
                        pnlResult.Visible = true;
                        lblResult.Text = "your Procedure was created successfully.";
                        // The code is locked once saved, matching the rule in lnkEdit_Click.
                        txtCode.Disabled = true;
                    }
                }
                else
                {
                    pnlResult.Visible = true;
                    lblResult.Text = "A Procedure with this code already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Refreshes the visible settings panels whenever the code type dropdown changes.
    /// </summary>
    protected void ddCodeTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            SetCodeTypeDisplay();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Reloads txtRate for the newly chosen plan; if that plan has no rate for this code, the old
    /// value stays.
    /// </summary>
    protected void ddTariffPlans_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            populateRateFromTariff();
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnApplyRate_Click(object sender, EventArgs e)
    {
        try
        {
            // A rate that does not parse is applied as 0, since TryParse sets its output to zero
            // on failure.
            decimal rate = 0;
            decimal.TryParse(txtRate.Value, out rate);
            // Nothing is written when there are no tariff plans.
            if (ddTariffPlans.Items.Count > 0)
            {
                if (chkApplyRate.Checked)
                {
                    // With the apply-to-all box ticked, an empty plan code is passed to
                    // UpdateRates, and the label reports that all plans were updated.
                    if (framework_business.xData.UpdateRates("", txtCode.Value, rate, false))
                    {
                        lblRateResult.Text = "All plans were updated.";
                    }
                }
                else
                {
                    // Otherwise only the selected plan's rate for this code is written; no label
                    // is set when UpdateRates returns false.
                    if (framework_business.xData.UpdateRates(ddTariffPlans.SelectedValue, txtCode.Value, rate, false))
                    {
                        lblRateResult.Text = "Plan successfully updated.";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Adds the procedure to the macro procedures datatable.
    /// </summary>
    protected void btnAddMacroProcedure_Click(object sender, EventArgs e)
    {
        try
        {

            if (ddMacroProcedure.SelectedItem != null)
            {
                // Starts from the session table when one exists, otherwise from a new empty table.
                DataTable dt = new DataTable();
                if (framework_library.utils.verifySession("Macro"))
                    dt = (DataTable)Session["Macro"];

                // A new table gets the same five columns that PopulatePageFormValues uses, so rows
                // from either source fit.
                if (!(dt.Columns.Count > 0))
                {
                    dt.Columns.Add("id");
                    dt.Columns.Add("procedureId");
                    dt.Columns.Add("description");
                    dt.Columns.Add("quantity");
                    dt.Columns.Add("rate");
                }
                string procedureId = ddMacroProcedure.SelectedItem.Value;
                string description = ddMacroProcedure.SelectedItem.Text;
                int quantity = 0;
                // An empty or non-numeric quantity parses to 0 and is raised to 1 on the next
                // line.
                int.TryParse(txtMacroQty.Text, out quantity);
                //ensure a proc quantity is at least 1 
                quantity = (quantity <= 0 ? 1 : quantity);
                decimal rate = 0;
                decimal.TryParse(txtMacroRate.Text, out rate);
               //do not allow duplicate procedures
                bool exists = false;
                
                // Procedures whose text does not start with one of the six listed code prefixes
                // skip this block, so they can be added any number of times with any quantity.
                if (!description.StartsWith("0005 -") && !description.StartsWith("0018 -") && !description.StartsWith("0011 -") &&
                    !description.StartsWith("0014 -") && !description.StartsWith("0009 -") && !description.StartsWith("0008 -"))
                {
                }else{
                  // For the listed prefixes the quantity is forced to 1, except for "0011 -",
                  // which keeps the entered quantity.
                  if(!description.StartsWith("0011 -"))    
                    quantity =1; 

                  // For the listed prefixes a procedure already in the table is silently not added
                  // again; the table is still rebound below.
                  foreach (DataRow dr in dt.Rows)
                  {
                        if (dr["procedureId"].ToString() == procedureId)
                        {
                            exists = true;
                            break;
                        }
                  }
                }
                
                if (!exists)
                {
                    DataRow dr = dt.NewRow();
                    // The new id is one more than the last row's id, so rows with ids 0, 1 and 3
                    // give 4, which keeps ids unique after rows have been removed.
                    dr["id"] = dt.Rows.Count == 0 ? 0 : int.Parse(dt.Rows[dt.Rows.Count - 1]["id"].ToString()) + 1;
                    dr["procedureId"] = procedureId;
                    dr["description"] = description;
                    dr["quantity"] = quantity;
                    dr["rate"] = rate;
                    dt.Rows.Add(dr);
                }
                

                // Session is updated and the repeater rebound whether or not a row was added, and
                // the button label goes back from "Re-Add" to "Add".
                Session["Macro"] = dt;
                rptMacroProcedures.DataSource = dt;
                rptMacroProcedures.DataBind();
                btnAddMacroProcedure.Text = "Add";
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Remove Macro Link Event
    /// </summary>
    protected void lnkRemoveMacro_Click(object sender, EventArgs e)
    {
        try
        {
            // The cast throws for any sender that is not a LinkButton, which is caught below.
            LinkButton lb = (LinkButton)sender;
            if (lb != null)
            {
                int id = int.Parse(lb.CommandArgument);

                if (framework_library.utils.verifySession("Macro"))
                {
                    DataTable dt = (DataTable)Session["Macro"];
                    // delete the row
                    if (dt != null)
                    {
                        // Removes the first row, searching from the end, whose id matches the
                        // CommandArgument; an unknown id leaves the table unchanged.
                        for (int i = (dt.Rows.Count) - 1; i >= 0; i--)
                        {
                            if (dt.Rows[i]["id"].ToString() == id.ToString())
                            {
                                dt.Rows.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    Session["Macro"] = dt;
                    rptMacroProcedures.DataSource = dt;
                    rptMacroProcedures.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Handles the SelectedIndexChanged event of the ddMacroProcedure control.
    /// Populates rate.
    /// </summary>
    protected void ddMacroProcedure_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Fills the macro rate box from the "DISC" tariff plan rate of the selected procedure;
            // BindMacroProcedures also calls this with null arguments.
            if (ddMacroProcedure.SelectedItem != null)
            {
                string procedureId = ddMacroProcedure.SelectedItem.Value;
                ArrayList al = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "recId", procedureId, "", "pal_", false);
                foreach (oMedicalProcedure medproc in al)
                {
                    // The procedure's code, not its record id, keys the tariff lookup, so the
                    // record is loaded first to get its code.
                    ArrayList tariffRates = framework_business.xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffRate), "planCode,procedureCode", "DISC,"+medproc.code, "", "pal_", false);
                    // only one result should be presenmt
                    foreach (oTariffRate tariffRate in tariffRates){
                         // The loop does not break, so if several rates match, the last one is
                         // shown; with none, the box keeps its previous text.
                         txtMacroRate.Text = tariffRate.rate.ToString();
                    }
                }   
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Edit Link Macro Event
    /// </summary>
    protected void lnkEditMacro_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton lb = (LinkButton)sender;
            if (lb != null)
            {
                int id = int.Parse(lb.CommandArgument);

                if (framework_library.utils.verifySession("Macro"))
                {
                    DataTable dt = (DataTable)Session["Macro"];
                    // delete the row
                    if (dt != null)
                    {
                        // Copies the matching row's quantity and rate into the input boxes and
                        // selects its procedure in the dropdown, ready to be changed and added
                        // back.
                        for (int i = (dt.Rows.Count) - 1; i >= 0; i--)
                        {
                            if (dt.Rows[i]["id"].ToString() == id.ToString())
                            {
                                txtMacroQty.Text = dt.Rows[i]["quantity"].ToString();
                                txtMacroRate.Text = dt.Rows[i]["rate"].ToString();
                                ListItem macroItem = ddMacroProcedure.Items.FindByValue(dt.Rows[i]["procedureId"].ToString());
                                if (macroItem != null)
                                {
                                    // Selection is cleared first because a dropdown list can hold
                                    // only one selected item; if the procedure is no longer in the
                                    // list, the current selection stays.
                                    ddMacroProcedure.ClearSelection();
                                    macroItem.Selected = true;
                                }
                                btnAddMacroProcedure.Text = "Re-Add";
                                // The row is removed from the table at once, so it is lost unless
                                // the user presses "Re-Add" before saving.
                                dt.Rows.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    Session["Macro"] = dt;
                    rptMacroProcedures.DataSource = dt;
                    rptMacroProcedures.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            framework_library.exception.HandleException("Procedure:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Session["Procedure"], true);
            Response.Redirect("/error", false);
        }
    }
    #endregion

}
