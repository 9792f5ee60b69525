/*
 * Manages traumatic event records, each linked to a patient type, through a list panel and a form
 * panel that are swapped by TogglePanels. The record being edited lives in the session under
 * "TraumaticEvent". New and Cancel clear it, Edit loads it from the first matching row, and
 * btnSave_Click either updates that cached object or, when utils.verifySession does not report it,
 * checks the typed name for duplicates and inserts a new row. The patient type drop-down is filled
 * only when the form is filled, so Save reads the items bound by the earlier New or Edit. Every
 * handler reports errors through exception.HandleException and redirects to /error without
 * aborting the request.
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
using AjaxControlToolkit;
using System.Reflection;

public partial class controls_medical_traumaticevents : System.Web.UI.UserControl
{
    #region events & load
    /// <summary>
    /// The list is bound only on the first request; after that it is rebound only by handlers that
    /// change data or cancel.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        try 
        {
            if (!this.Page.IsPostBack) {
                // bind the page
                BindTraumaticEventData();
            }
        }
        catch (Exception ex) 
        {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            // With false as the second argument the current thread is not aborted, so the catch
            // finishes normally and the redirect is sent when the response completes.
            Response.Redirect("/error",false);
        }    
    }
    /// <summary>
    /// Toggling first, then resetting the id and session entry, leaves the form visible, empty and
    /// set up so the next save inserts.
    /// </summary>
    protected void btnNewTraumaticEvent_Click(object sender, EventArgs e) {
        try
        {
            // toggle panels
            TogglePanels("pnlTraumaticEventPage");
            Session["TraumaticEventId"] = 0;
            utils.disposeSession("TraumaticEvent");
            oMedicalTraumaticEvent obj = new oMedicalTraumaticEvent();
            PopulatePageFormValues(ref obj);
        }
        catch (Exception ex) 
        {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }
    /// <summary>
    /// A new object is created up front so that thisObj is never null, even when the lookup returns
    /// no rows.
    /// </summary>
    protected void lnkEdit_Click(Object sender, EventArgs e) {
        // create an instance of our object
        oMedicalTraumaticEvent thisObj = new oMedicalTraumaticEvent();
        ArrayList objList = new ArrayList();
        try {
            // GetType equality accepts only LinkButton itself; an unparsable CommandArgument
            // throws into the catch and redirects.
            if(sender.GetType() == typeof(LinkButton) ) {
                //set the temp reference for the current
                int intId = int.Parse(((LinkButton)sender).CommandArgument);
                // Non-positive ids leave every panel as it is; a positive id is stored in the
                // session before the lookup, even if no row is found.
                if(intId > 0) {
                    Session["TraumaticEventId"]=intId;
                    objList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalTraumaticEvent), "recId", intId.ToString(),"","pal_", false);
                    // The loop exits after the first row, so at most one record fills the form and
                    // the cache; for example, recId 9 caches that object so Save later updates row
                    // "9".
                    foreach (oMedicalTraumaticEvent item in objList) {
                        thisObj = item;
                        PopulatePageFormValues(ref thisObj);
                        Session["TraumaticEvent"] = thisObj;
                        break;
                    }
                    TogglePanels("pnlTraumaticEventPage");
                }
            }
        } catch (Exception ex) {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }	
    protected void lnkRemove_Click(Object sender, EventArgs e) {
        try {
            if(sender.GetType() == typeof(LinkButton) ) {
                //set the temp reference for the current
                int intId = int.Parse(((LinkButton)sender).CommandArgument);
                // No check on the id's sign here; a false result from DeleteTyped shows nothing
                // and keeps the old list.
                if (xData.DeleteTyped("recId", intId.ToString(), typeof(oMedicalTraumaticEvent) ,"pal_", false)) {   
                    // rebind the traumatic event data
                    BindTraumaticEventData();
                    // alert the user
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected TraumaticEvent was deleted successfully.";
                }
            }
        } catch (Exception ex) {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }
    /// <summary>
    /// Clearing the session entry here means a later Save would create a record rather than update
    /// the one abandoned.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e) {
        try
        {
            Session["TraumaticEventId"] = 0;
            utils.disposeSession("TraumaticEvent");
			BindTraumaticEventData();
            TogglePanels("pnlTraumaticEventList");
        }
        catch (Exception ex) 
        {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }
    /// <summary>
    /// Example: Edit of recId 9, then Save, updates row 9. New, then Save with an unused name,
    /// inserts and caches the row, say recId 21, so a second Save updates 21. A name already in use
    /// only shows the warning.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e) {
        // object references
        oMedicalTraumaticEvent thisObj = new oMedicalTraumaticEvent();
        try {
            // if were being updated
            if (utils.verifySession("TraumaticEvent")) {
                // The cached object is edited in place, so the session holds the new values
                // whether or not the update succeeds.
                thisObj = (oMedicalTraumaticEvent)Session["TraumaticEvent"];
                // populate the object with the page elements
                SavePageFormValues(ref thisObj);
                // update the record
                if (xData.UpdateTyped("recId", thisObj.recId.ToString(), typeof(oMedicalTraumaticEvent), thisObj ,"pal_", false)) {
                    //set the state
                    Session["TraumaticEventId"] = thisObj.recId;
                    Session["TraumaticEvent"] = thisObj;
                    // refresh the component
                    BindTraumaticEventData();
                    // alert the user
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else {
                // The check covers the traumaticEvent field and typed text only; the patient type
                // is not compared, and updates skip this check entirely.
                if (!xData.VerifyExists("recId", typeof(oMedicalTraumaticEvent), "traumaticEvent", txtTraumaticEvent.Value, "", "", false)) {
                    // populate the object with the page elements
                    SavePageFormValues(ref thisObj);
                    // save the new record
                    thisObj.recId = xData.SaveTyped("recId", typeof(oMedicalTraumaticEvent), thisObj, "pal_", false);
                    // validate
                    if (thisObj.recId>0) {
                        // A non-positive id from SaveTyped leaves the session unchanged and shows
                        // no message.
                        Session["TraumaticEventId"] = thisObj.recId;
                        Session["TraumaticEvent"] = thisObj;
                        // refresh the component
                        BindTraumaticEventData();
                        // alert the user
                        pnlResult.Visible = true;
                        lblResult.Text = "your traumatic event was created successfully.";
                    }
                }
                else {
                    // alert the user
                    pnlResult.Visible = true;
                    lblResult.Text = "a traumatic event with this code already exists on the system";
                }
            }
        }
        catch (Exception ex) 
        {
            exception.HandleException("TraumaticEvent:",MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }
    #endregion
    #region helpers
    /// <summary>
    /// Passing empty criteria fetches every traumatic event for the repeater.
    /// </summary>
    private void BindTraumaticEventData() {
        // declare
        ArrayList objList = new ArrayList();
        try {
            // grab the latest
            objList = xData.GetTypedByCriteriaSpecific("recId" ,typeof(oMedicalTraumaticEvent ), "","","", "pal_", false);
            // set the data source
            rptTraumaticEvent.DataSource = objList;
            rptTraumaticEvent.DataBind();
        }
        catch (Exception ex) 
        {
            exception.HandleException("Traumatic Event:", MethodInfo.GetCurrentMethod().Name, ex, Session["TraumaticEvent"], true);
            Response.Redirect("/error",false);
        }
    }
    /// <summary>
    /// Rebinding the patient types each time means a record's stored value can only be selected if
    /// that type still exists.
    /// </summary>
    private void PopulatePageFormValues(ref oMedicalTraumaticEvent _TraumaticEvent) {
        try {
            // bind patient types
            ArrayList objTypesList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPatientType), "","","", "pal_", false);
            ddPatientType.DataSource = objTypesList;
            ddPatientType.DataTextField = "patientType";
            ddPatientType.DataValueField = "recId";
            ddPatientType.DataBind();
            // Example: with patient types recId 4 and 6, a record holding 6 selects "6"; a value
            // with no matching item keeps 4, the first item, which is what a later Save stores.
            ddPatientType.SelectedIndex = 0;
            if (ddPatientType.Items.FindByValue(_TraumaticEvent.patientType.ToString()) != null) ddPatientType.SelectedValue = _TraumaticEvent.patientType.ToString();
            // page
            txtTraumaticEvent.Value = _TraumaticEvent.traumaticEvent;
            chkActive.Checked = _TraumaticEvent.isActive;
        }
		catch (Exception ex) 
		{
			exception.HandleException("TraumaticEvent:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
		}
    }
    /// <summary>
    /// SelectedValue is empty when the list has no items, and Convert.ToInt32 then throws a
    /// FormatException.
    /// </summary>
    private void SavePageFormValues(ref oMedicalTraumaticEvent _TraumaticEvent) {
        try {
            // patient type selection
            _TraumaticEvent.patientType = Convert.ToInt32(ddPatientType.SelectedValue);
            // page
            _TraumaticEvent.traumaticEvent = txtTraumaticEvent.Value;
            _TraumaticEvent.isActive = chkActive.Checked;
        }
        catch (Exception ex) 
        {
            exception.HandleException("TraumaticEvent:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
            // The rethrow stops btnSave_Click before it writes anything; its catch then handles
            // the same exception again.
            throw;
        }
    }
    /// <summary>
    /// Hiding the result panel on every call means a success message shown before toggling would
    /// disappear; unknown names change nothing else.
    /// </summary>
    private void TogglePanels(string panelName) {
        // toggle panels
        switch (panelName)
        {
            case "pnlTraumaticEventPage":
                pnlTraumaticEventPage.Visible =true;
                pnlTraumaticEventList.Visible = false;
                break;
            case "pnlTraumaticEventList":
                pnlTraumaticEventPage.Visible = false;
                pnlTraumaticEventList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }
    #endregion
}
