/*
 * Maintains a list of practice extra records and a single-record form for creating, editing and
 * deleting them, with two panels that take turns on screen. The record being edited is kept in the
 * session under "PracticeExtras", and btnSave_Click picks update or insert by whether
 * utils.verifySession reports that entry. Edit and New prepare that entry and fill the form, Save
 * copies the form back, and Cancel and Remove rebind the repeater. Every handler sends failures to
 * exception.HandleException and then redirects to /error.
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

public partial class controls_medical_practiceExtras : System.Web.UI.UserControl
{
	#region events & load
	/// <summary>
	/// The repeater is bound only on the first request; later postbacks rely on the controls
	/// keeping the state they rendered, so rebinding happens only after a change.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e) 
	{
		try 
		{
			if (!this.Page.IsPostBack) 
			{
				// bind the page
				BindPracticeExtrasData();
			}
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
			// Passing false lets the request finish instead of aborting the thread inside this
			// catch; the redirect takes effect when the response completes.
			Response.Redirect("/error",false);
		}    
	}
	/// <summary>
	/// Resetting the id and the session entry here is what sends the next btnSave_Click down the
	/// insert branch, and filling the form from a fresh object clears any values left from an
	/// earlier edit.
	/// </summary>
	protected void btnNewPracticeExtras_Click(object sender, EventArgs e) 
	{
		try
		{
			// toggle panels
			TogglePanels("pnlPracticeExtrasPage");
			Session["PracticeExtrasId"] = 0;
			utils.disposeSession("PracticeExtras");
			oMedicalPracticeExtra obj = new oMedicalPracticeExtra();
			PopulatePageFormValues(ref obj);
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
			Response.Redirect("/error",false);
		}
	}
    protected void lnkEdit_Click(Object sender, EventArgs e) 
    {
        // create an instance of our object
        oMedicalPracticeExtra thisObj = new oMedicalPracticeExtra();
        ArrayList objList = new ArrayList();
        try {
            // This is an exact type comparison, so a subclass of LinkButton raising this event is
            // ignored; a non-numeric CommandArgument makes int.Parse throw into the catch.
            if(sender.GetType() == typeof(LinkButton) ) {
                //set the temp reference for the current
                int intId = int.Parse(((LinkButton)sender).CommandArgument);
                // Ids of zero or less do nothing at all, so the form panel stays hidden.
                if(intId > 0) {
                    Session["PracticeExtrasId"]=intId;
                    objList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPracticeExtra), "recId", intId.ToString(),"","pal_", false);
                    // Only the first returned row is used. If none match, the form keeps its
                    // current values and the session entry is not set, but the form panel is still
                    // shown below.
                    foreach (oMedicalPracticeExtra item in objList) {
                        thisObj = item;
                        PopulatePageFormValues(ref thisObj);
                        // Caching the loaded object is what makes a later Save update this record;
                        // for example, editing recId 12 leads btnSave_Click to call UpdateTyped
                        // with "12".
                        Session["PracticeExtras"] = thisObj;
                        break;
                    }
                    TogglePanels("pnlPracticeExtrasPage");
                }
            }
        } catch (Exception ex) {
            exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error",false);
        }
    }	
    protected void lnkRemove_Click(Object sender, EventArgs e) 
    {
        try {
            if(sender.GetType() == typeof(LinkButton) ) {
                //set the temp reference for the current
                int intId = int.Parse(((LinkButton)sender).CommandArgument);
                // The id is not range-checked here; when DeleteTyped returns false the list and
                // message are left unchanged.
                if (xData.DeleteTyped("recId", intId.ToString(), typeof(oMedicalPracticeExtra) ,"pal_", false)) {   
                    // rebind the practice extras data
                    BindPracticeExtrasData();
                    // alert the user
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected practice extra was deleted successfully.";
                }
            }
        } catch (Exception ex) {
            exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error",false);
        }
    }
	protected void btnCancel_Click(object sender, EventArgs e) 
	{
		try
		{
			Session["PracticeExtrasId"] = 0;
			utils.disposeSession("PracticeExtras");
			BindPracticeExtrasData();
			TogglePanels("pnlPracticeExtrasList");
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
			Response.Redirect("/error",false);
		}
	}
	/// <summary>
	/// Example: after Edit of recId 12 the session holds that object, so the form is copied onto it
	/// and updated; after New the entry is gone, so the typed text is checked for duplicates and a
	/// new row is saved. A failed update or a returned id of zero shows no message.
	/// </summary>
	protected void btnSave_Click(object sender, EventArgs e) {
		// object references
		oMedicalPracticeExtra thisObj = new oMedicalPracticeExtra();
		try {
			if (utils.verifySession("PracticeExtras")) {
				// The cached instance itself is changed by SavePageFormValues, so the session copy
				// already holds the new values before UpdateTyped runs.
				thisObj = (oMedicalPracticeExtra)Session["PracticeExtras"];
				// populate the object with the page elements
				SavePageFormValues(ref thisObj);
				// update the record
				if (xData.UpdateTyped("recId", thisObj.recId.ToString(), typeof(oMedicalPracticeExtra), thisObj ,"pal_", false)) {
					//set the state
					Session["PracticeExtrasId"] = thisObj.recId;
					Session["PracticeExtras"] = thisObj;
					// refresh the component
					BindPracticeExtrasData();
					// alert the user
					pnlResult.Visible = true;
					lblResult.Text = "your changes were updated successfully.";
				}
			}
			else {
				// The duplicate check runs only on the insert branch and matches on the
				// practiceExtra field against the typed text, so renaming an existing record is
				// not checked.
				if (!xData.VerifyExists("recId", typeof(oMedicalPracticeExtra), "practiceExtra", txtPracticeExtra.Value, "", "", false)) {
					// populate the object with the page elements
					SavePageFormValues(ref thisObj);
					// save the new record
					thisObj.recId = xData.SaveTyped("recId", typeof(oMedicalPracticeExtra), thisObj, "pal_", false);
					// validate
					if (thisObj.recId>0) {
						// Storing the saved object means a second Save click updates the new row
						// (say recId 15) instead of inserting another copy.
						Session["PracticeExtrasId"] = thisObj.recId;
						Session["PracticeExtras"] = thisObj;
						// refresh the component
						BindPracticeExtrasData();
						// alert the user
						pnlResult.Visible = true;
						lblResult.Text = "your practice extra was created successfully.";
					}
				}
				else {
					// alert the user
					pnlResult.Visible = true;
					lblResult.Text = "a practice extra like this code already exists on the system";
				}
			}
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:",MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
			Response.Redirect("/error",false);
		}
	}
	#endregion
	#region helpers
	/// <summary>
	/// Empty criteria field and value fetch all records; here the fifth argument names the
	/// practiceExtra field.
	/// </summary>
	private void BindPracticeExtrasData() {
		// declare
		ArrayList objList = new ArrayList();
		try {
			// grab the latest
			objList = xData.GetTypedByCriteriaSpecific("recId" ,typeof(oMedicalPracticeExtra ), "","","practiceExtra", "pal_", false);
			// set the data source
			rptPracticeExtras.DataSource = objList;
			rptPracticeExtras.DataBind();
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:", MethodInfo.GetCurrentMethod().Name, ex, Session["user"], true);
			Response.Redirect("/error",false);
		}
	}
	/// <summary>
	/// The object is only read, so the ref parameter does not change which object the caller holds.
	/// </summary>
	private void PopulatePageFormValues(ref oMedicalPracticeExtra _PracticeExtras) {
		try {
			// page
			txtPracticeExtra.Value = _PracticeExtras.practiceExtra;
			chkActive.Checked = _PracticeExtras.isActive;
		}
		catch (Exception ex) 
		{
			exception.HandleException("PracticeExtras:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
		}
	}
	private void SavePageFormValues(ref oMedicalPracticeExtra _PracticeExtras) {
        try {
			// page
			_PracticeExtras.practiceExtra = txtPracticeExtra.Value;
			_PracticeExtras.isActive = chkActive.Checked;
        }
        catch (Exception ex) 
        {
            exception.HandleException("PracticeExtras:", MethodInfo.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error",false);
        }
    }
    /// <summary>
    /// The result panel is hidden on every call, even for an unknown name, so callers must set any
    /// message after toggling.
    /// </summary>
    private void TogglePanels(string panelName) {
        // toggle panels
        switch (panelName)
        {
            case "pnlPracticeExtrasPage":
				pnlPracticeExtrasPage.Visible =true;
                pnlPracticeExtrasList.Visible = false;
                break;
            case "pnlPracticeExtrasList":
				pnlPracticeExtrasPage.Visible = false;
                pnlPracticeExtrasList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }
	#endregion
}
