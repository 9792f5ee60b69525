/*
 * Maintains symptom records, each tied to a patient type, through a repeater list panel and an
 * edit form panel that replace each other. The record being edited is cached in the session under
 * "Symptom"; New and Cancel clear that entry and Edit fills it, and btnSave_Click updates when
 * utils.verifySession reports it and inserts otherwise. The patient type drop-down is bound only
 * when the form is filled, so a Save postback reads the items bound during the earlier New or Edit
 * request. Every handler reports failures to exception.HandleException and redirects to /error.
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

public partial class controls_medical_symptoms : System.Web.UI.UserControl
{
    #region events & load
    /// <summary>
    /// Only the list is bound here; ddPatientType gets its items later, in PopulatePageFormValues.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) 
    {
        try 
        {
            if (!this.Page.IsPostBack) 
            {
                // bind the page
                BindSymptomData();
            }
        }
        catch (Exception ex) 
        {
            exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
            Response.Redirect("/error",false);
        }    
    }
    protected void btnNewSymptom_Click(object sender, EventArgs e) 
    {
        try
        {
            // toggle panels
            TogglePanels("pnlSymptomPage");
            // Clearing the id and session entry makes the next save take the insert branch;
            // filling from a fresh object also rebinds the patient type list.
            Session["SymptomId"] = 0;
            utils.disposeSession("Symptom");
            oMedicalSymptom obj = new oMedicalSymptom();
            PopulatePageFormValues(ref obj);
        }
        catch (Exception ex) 
        {
            exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
            Response.Redirect("/error",false);
        }
    }
	protected void lnkEdit_Click(Object sender, EventArgs e) 
	{
	    // create an instance of our object
	    oMedicalSymptom thisObj = new oMedicalSymptom();
	    ArrayList objList = new ArrayList();
        try {
		    // An exact type test, so only a LinkButton itself passes; a non-numeric
		    // CommandArgument throws into the catch.
		    if(sender.GetType() == typeof(LinkButton) ) {
			    //set the temp reference for the current
				int intId = int.Parse(((LinkButton)sender).CommandArgument);
				if(intId > 0) {
				    Session["SymptomId"]=intId;
				    objList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalSymptom), "recId", intId.ToString(),"","pal_", false);
                    // Only the first match is loaded and cached; with no match the form keeps its
                    // old values, yet the session id is already set and the form panel still
                    // shows.
                    foreach (oMedicalSymptom item in objList) {
                        thisObj = item;
                        PopulatePageFormValues(ref thisObj);
                        Session["Symptom"] = thisObj;
                        break;
                    }
				    TogglePanels("pnlSymptomPage");
				}
			}
	    } catch (Exception ex) {
			exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
			Response.Redirect("/error",false);
        }
    }	
	protected void lnkRemove_Click(Object sender, EventArgs e) 
	{
	    try {
		    if(sender.GetType() == typeof(LinkButton) ) {
			    //set the temp reference for the current
				int intId = int.Parse(((LinkButton)sender).CommandArgument);
				// DeleteTyped returning false leaves the list and message untouched; the id is not
				// checked for being positive first.
				if (xData.DeleteTyped("recId", intId.ToString(), typeof(oMedicalSymptom) ,"pal_", false)) {   
				    // rebind the symptom data
					BindSymptomData();
					// alert the user
					pnlResult.Visible = true;
					lblResult.Text = "the selected Symptom was deleted successfully.";
				}
			}
	    } catch (Exception ex) {
			exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
			Response.Redirect("/error",false);
        }
    }
	protected void btnCancel_Click(object sender, EventArgs e) 
	{
		try
		{
			Session["SymptomId"] = 0;
			utils.disposeSession("Symptom");
			BindSymptomData();
			TogglePanels("pnlSymptomList");
		}
		catch (Exception ex) 
		{
			exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
			Response.Redirect("/error",false);
		}
	}
	/// <summary>
	/// The branch depends on the session entry set by lnkEdit_Click or cleared by New and Cancel,
	/// so the order of those clicks decides whether a row is updated or created.
	/// </summary>
	protected void btnSave_Click(object sender, EventArgs e) {
	    // object references
	    oMedicalSymptom thisObj = new oMedicalSymptom();
        try {
		    // if were being updated
		    if (utils.verifySession("Symptom")) {
				// The cached object is changed in place, so the session already reflects the form
				// before the update call returns.
				thisObj = (oMedicalSymptom)Session["Symptom"];
				// populate the object with the page elements
				SavePageFormValues(ref thisObj);
				// update the record
				if (xData.UpdateTyped("recId", thisObj.recId.ToString(), typeof(oMedicalSymptom), thisObj ,"pal_", false)) {
                    //set the state
                    Session["SymptomId"] = thisObj.recId;
                    Session["Symptom"] = thisObj;
                    // refresh the component
                    BindSymptomData();
                    // alert the user
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
				}
		    }
		    else {
				// Only the symptom field and the typed text are passed, so the selected patient
				// type plays no part in this duplicate check, and the update branch above has
				// none.
				if (!xData.VerifyExists("recId", typeof(oMedicalSymptom), "symptom", txtSymptom.Value, "", "", false)) {
				    // populate the object with the page elements
				    SavePageFormValues(ref thisObj);
				    // save the new record
			        thisObj.recId = xData.SaveTyped("recId", typeof(oMedicalSymptom), thisObj, "pal_", false);
				    // validate
				    if (thisObj.recId>0) {
						// Caching the new object turns any further Save click into an update of
						// the same row.
						Session["SymptomId"] = thisObj.recId;
						Session["Symptom"] = thisObj;
						// refresh the component
						BindSymptomData();
						// alert the user
						pnlResult.Visible = true;
						lblResult.Text = "your Symptom was created successfully.";
					}
				}
				else {
					// alert the user
					pnlResult.Visible = true;
					lblResult.Text = "An Symptom with this code already exists on the system";
				}
			}
		}
		catch (Exception ex) 
		{
			exception.HandleException("Symptom:",MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
			Response.Redirect("/error",false);
		}
	}
	#endregion
	#region helpers
    /// <summary>
    /// All symptom records are fetched with no criteria and rebound after every change.
    /// </summary>
    private void BindSymptomData() {
             // declare
     ArrayList objList = new ArrayList();
     try {
             // grab the latest
             objList = xData.GetTypedByCriteriaSpecific("recId" ,typeof(oMedicalSymptom ), "","","", "pal_", false);
             // set the data source
             rptSymptom.DataSource = objList;
             rptSymptom.DataBind();
     }
     catch (Exception ex) 
     {
             exception.HandleException("Symptom:", MethodInfo.GetCurrentMethod().Name, ex, Session["Symptom"], true);
             Response.Redirect("/error",false);
     }
} 
     /// <summary>
     /// The patient types are fetched and rebound on every call, which resets the drop-down before
     /// a record's value is selected.
     /// </summary>
     private void PopulatePageFormValues(ref oMedicalSymptom _Symptom) {
        try {
            // bind patient types
            ArrayList objTypesList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPatientType), "","","", "pal_", false);
            ddPatientType.DataSource = objTypesList;
            ddPatientType.DataTextField = "patientType";
            ddPatientType.DataValueField = "recId";
            ddPatientType.DataBind();
            // Example: with patient types recId 3 and 7, a record holding 7 selects "7", while a
            // value such as 0 with no matching item leaves 3, the first item, selected.
            ddPatientType.SelectedIndex = 0;
            if (ddPatientType.Items.FindByValue(_Symptom.patientType.ToString()) != null) ddPatientType.SelectedValue = _Symptom.patientType.ToString();
            // page
            txtSymptom.Value = _Symptom.symptom;
            chkActive.Checked = _Symptom.isActive;
        }
		catch (Exception ex) 
		{
			exception.HandleException("Symptom:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
		}
}
     /// <summary>
     /// An empty drop-down selection makes Convert.ToInt32 throw a FormatException, which lands in
     /// the catch below.
     /// </summary>
     private void SavePageFormValues(ref oMedicalSymptom _Symptom) {
        try {
            // patient type selection
            _Symptom.patientType = Convert.ToInt32(ddPatientType.SelectedValue);
            // page
            _Symptom.symptom = txtSymptom.Value;
            _Symptom.isActive = chkActive.Checked;
        }
        catch (Exception ex) 
        {
            exception.HandleException("Symptom:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
            // Rethrowing makes btnSave_Click's own catch run too, so no update or insert happens
            // with a half-filled object.
            throw;
        }
    }
    /// <summary>
    /// The result message is hidden on every call, including unknown names, so messages must be set
    /// after toggling.
    /// </summary>
    private void TogglePanels(string panelName) 
    {
        // toggle panels
        switch (panelName)
        {
            case "pnlSymptomPage":
				pnlSymptomPage.Visible =true;
                pnlSymptomList.Visible = false;
                break;
            case "pnlSymptomList":
				pnlSymptomPage.Visible = false;
                pnlSymptomList.Visible = true;
                break;
        }
		pnlResult.Visible = false;
	}
	#endregion
}
