/*
 * Lets a user list, create, edit and delete diagnosis records and diagnosis categories from one
 * user control, each with a list panel and an edit panel switched by TogglePanels and
 * TogglePanelsCat. On the first request Page_Load fills both repeaters and the category, ICD-10
 * and sequence dropdowns, and later postbacks do not rebind them there. The edit handlers load a
 * record by the LinkButton's CommandArgument, copy it into the form and keep it in
 * Session["Diagnosis"] or Session["Category"]. The save handlers treat a present session entry as
 * an update and its absence as an insert, so the new and cancel handlers remove that entry first.
 * Each event handler passes failures to exception.HandleException and redirects to /error.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using framework_library;
using framework_business;

public partial class controls_medical_diagnosis : System.Web.UI.UserControl
{
    /// Bind Datagrid 
    private void BindGrid()
    {
        // The repeater is bound first so its rows exist. After binding, each row's lblCategory and
        // lblPrimaryICD10 labels hold a raw recId as text, and the loop below swaps that id for
        // display text.
        ArrayList diagnosisList;
        ArrayList categoryList;
        ArrayList icd10List;

        // Called with an empty field and value, unlike lnkEdit_Click, which passes recId and one
        // id.
        diagnosisList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosis), "", "", "", "pal_");
        rptDiagnosis.DataSource = diagnosisList;
        rptDiagnosis.DataBind();

        // Load lookup data so we can convert ids to text in the rows
        categoryList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosisCategory), "", "", "", "pal_");
        // Both lookup lists are fetched once per bind rather than once per row, then scanned in
        // order for each row.
        icd10List = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalICD10), "", "", "", "pal_");

        // Loop rows and replace ids with text using labels
        foreach (RepeaterItem item in rptDiagnosis.Items)
        {
            // The as cast gives null when a row has no such label, so that conversion is skipped
            // instead of throwing.
            Label lblCat = item.FindControl("lblCategory") as Label;
            Label lblI10 = item.FindControl("lblPrimaryICD10") as Label;

            if (lblCat != null)
            {
                bool found = false;
                foreach (oMedicalDiagnosisCategory c in categoryList)
                {
                    // Matching compares strings. A label text of "7" matches the category whose
                    // recId is 7, and the first match ends the scan.
                    if (c.recId.ToString() == lblCat.Text)
                    {
                        lblCat.Text = c.category;
                        found = true;
                        break;
                    }
                }
                // An id with no matching category, for example one whose category has been
                // deleted, blanks the label rather than leaving the bare number.
                if (!found) lblCat.Text = "";
            }

            if (lblI10 != null)
            {
                bool found = false;
                foreach (oMedicalICD10 i in icd10List)
                {
                    if (i.recId.ToString() == lblI10.Text)
                    {
                        // The ICD-10 label shows the code and description joined by " - ", unlike
                        // the single space used in the ddICD10 dropdown.
                        lblI10.Text = i.icdCode + " - " + i.icdDescription;
                        found = true;
                        break;
                    }
                }
                // As with the category, an unmatched ICD-10 id leaves the label empty.
                if (!found) lblI10.Text = "";
            }
        }
    }

    /// <summary>
    /// Rebinds the category repeater from a fresh fetch. The category save and delete handlers call
    /// it together with BindCategory, so both the list and the diagnosis form's category dropdown
    /// reflect the change.
    /// </summary>
    private void BindCatGrid()
    {
        ArrayList categoryList;

        categoryList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosisCategory), "", "", "", "pal_");
        rptCategory.DataSource = categoryList;
        rptCategory.DataBind();
    }

    /// <summary>
    /// Fills both sequence dropdowns with 0 to 19, using the same text and value. Clearing first
    /// keeps a repeated call from doubling the entries. The populate methods select a stored
    /// sequence only if it falls in this range; otherwise nothing is explicitly selected.
    /// </summary>
    private void BindSequence()
    {
        try
        {
            ddSequence.Items.Clear();
            ddSequenceCat.Items.Clear();

            for (int i = 0; i < 20; i++)
            {
                ddSequence.Items.Add(new ListItem(i.ToString(), i.ToString()));
                ddSequenceCat.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    private void BindCategory()
    {
        try
        {
            ArrayList categoryList;
            categoryList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosisCategory), "", "", "", "pal_");

            // The text shows the category name and the value is its recId.
            ddCategory.DataSource = categoryList;
            ddCategory.DataTextField = "category";
            ddCategory.DataValueField = "recId";
            ddCategory.DataBind();
            // The "select" placeholder with value 0 is inserted after DataBind, because binding
            // replaces the item list. Saving with the placeholder chosen stores categoryId 0.
            ddCategory.Items.Insert(0, new ListItem("select", "0"));
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    private void BindICD10()
    {
        DataTable icdIDTable;

        try
        {
            icdIDTable = xData.GetDynamicTable("recId", typeof(oMedicalICD10), "", "pal_");
            // A computed DataColumn expression joins icdCode, a space and icdDescription to give
            // the dropdown text.
            icdIDTable.Columns.Add("DataTextField", typeof(string), "icdCode + ' ' + icdDescription");
            ddICD10.DataSource = icdIDTable;
            ddICD10.DataTextField = "DataTextField";
            ddICD10.DataValueField = "recId";
            ddICD10.DataBind();
            // As with categories, the placeholder goes in after binding, and choosing it stores
            // primaryICD10Id 0.
            ddICD10.Items.Insert(0, new ListItem("select", "0"));
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    /// Shows exactly one of the diagnosis list and edit panels, and an unknown name leaves both
    /// unchanged. The result message is hidden on every call, so handlers that report a result set
    /// pnlResult without calling this afterwards.
    /// </summary>
    private void TogglePanels(string panelName)
    {
        switch (panelName)
        {
            case "pnlDiagnosisPage":
                pnlDiagnosisPage.Visible = true;
                pnlDiagnosisList.Visible = false;
                break;
            case "pnlDiagnosisList":
                pnlDiagnosisPage.Visible = false;
                pnlDiagnosisList.Visible = true;
                break;
        }
        pnlResult.Visible = false;
    }

    /// <summary>
    /// The category counterpart of TogglePanels, which hides pnlCategoryResult on every call.
    /// </summary>
    private void TogglePanelsCat(string panelName)
    {
        switch (panelName)
        {
            case "pnlCategoryPage":
                pnlCategoryPage.Visible = true;
                pnlCategoryList.Visible = false;
                break;
            case "pnlCategoryList":
                pnlCategoryPage.Visible = false;
                pnlCategoryList.Visible = true;
                break;
        }
        pnlCategoryResult.Visible = false;
    }

    private void PopulateFormValues(oMedicalDiagnosis diagnosis)
    {
        try
        {
            // Clearing before selecting prevents a DropDownList from having two selected items,
            // which ASP.NET rejects when rendering. If the stored id is not among the items,
            // nothing is selected and the list shows its first item.
            ddCategory.ClearSelection();
            if (ddCategory.Items.FindByValue(diagnosis.categoryId.ToString()) != null)
                ddCategory.Items.FindByValue(diagnosis.categoryId.ToString()).Selected = true;

            txtDiagnosis.Text = diagnosis.diagnosis;
            chkActive.Checked = diagnosis.isActive;

            ddICD10.ClearSelection();
            if (ddICD10.Items.FindByValue(diagnosis.primaryICD10Id.ToString()) != null)
                ddICD10.Items.FindByValue(diagnosis.primaryICD10Id.ToString()).Selected = true;

            // Only sequences from 0 to 19 can be selected, because those are the only items
            // BindSequence adds.
            ddSequence.ClearSelection();
            if (ddSequence.Items.FindByValue(diagnosis.sequence.ToString()) != null)
                ddSequence.Items.FindByValue(diagnosis.sequence.ToString()).Selected = true;
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error", false);
        }
    }

    private void SaveFormValues(ref oMedicalDiagnosis diagnosis)
    {
        try
        {
            // Copies the form onto the object the caller passes by ref. The caller then persists
            // it, so fields that are not on the form keep whatever the object already held.
            diagnosis.diagnosis = txtDiagnosis.Text;
            diagnosis.isActive = chkActive.Checked;

            // SelectedItem is null only when the list has no items. When the "select" placeholder
            // is chosen, the stored id becomes 0.
            if (ddCategory.SelectedItem != null)
                diagnosis.categoryId = int.Parse(ddCategory.SelectedItem.Value);

            if (ddICD10.SelectedItem != null)
                diagnosis.primaryICD10Id = int.Parse(ddICD10.SelectedItem.Value);

            if (ddSequence.SelectedItem != null)
                diagnosis.sequence = int.Parse(ddSequence.SelectedItem.Value);
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error", false);
        }
    }

    private void PopulateFormValuesCat(oMedicalDiagnosisCategory category)
    {
        try
        {
            // Mirrors PopulateFormValues for the category form. The category name goes into an
            // input whose text is read back through Value.
            txtCategory.Value = category.category;
            chkActiveCat.Checked = category.isActive;
            ddSequenceCat.ClearSelection();
            if (ddSequenceCat.Items.FindByValue(category.sequence.ToString()) != null)
                ddSequenceCat.Items.FindByValue(category.sequence.ToString()).Selected = true;
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error", false);
        }
    }

    private void SaveFormValuesCat(ref oMedicalDiagnosisCategory category)
    {
        try
        {
            // The name is copied as typed. On insert, btnSaveCat_Click checks this same text for
            // duplicates before calling here.
            category.category = txtCategory.Value;
            category.isActive = chkActiveCat.Checked;
            if (ddSequenceCat.SelectedItem != null)
                category.sequence = int.Parse(ddSequenceCat.SelectedItem.Value);
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["user"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Binding only on the first request means a postback does not rebind the controls
            // before the click handlers run.
            if (!this.IsPostBack)
            {
                BindGrid();
                BindCatGrid();
                BindCategory();
                BindICD10();
                BindSequence();
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    /// <summary>
    ///  New Diagnosis, add a new Diagnosis.
    ///  1) Clear my create a new Diagnosis session variables
    ///  2) Clear the page
    ///  3) Switch my views
    /// </summary>
    protected void btnNewDiagnosis_Click(object sender, EventArgs e)
    {
        try
        {
            // Removing the session entry makes the next btnSave_Click take the insert branch.
            utils.disposeSession("Diagnosis");
            oMedicalDiagnosis diagnosis = new oMedicalDiagnosis();
            // Populating from a freshly constructed object resets the form to that object's
            // default values.
            PopulateFormValues(diagnosis);
            TogglePanels("pnlDiagnosisPage");
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkEdit_Click(object sender, EventArgs e)
    {
        try
        {
            oMedicalDiagnosis diagnosis;
            diagnosis = new oMedicalDiagnosis();
            // Only LinkButton senders are handled. CommandArgument must hold the recId, and
            // int.Parse throws on anything else, which the catch turns into the error redirect.
            if (sender.GetType() == typeof(LinkButton))
            {
                int i = int.Parse(((LinkButton)sender).CommandArgument);
                // A zero or negative id does nothing, not even switch panels.
                if (i > 0)
                {
                    // Only the first matching record is used. If none matches, the form and
                    // Session["Diagnosis"] keep their earlier contents, yet the edit panel is
                    // still shown.
                    foreach (oMedicalDiagnosis c in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosis), "recId", i.ToString(), "", "pal_"))
                    {
                        diagnosis = c;
                        PopulateFormValues(diagnosis);
                        // Storing the loaded object makes the next btnSave_Click update this recId
                        // instead of inserting.
                        Session["Diagnosis"] = diagnosis;
                        break;
                    }
                    TogglePanels("pnlDiagnosisPage");
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkRemove_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int diagnosisId = int.Parse(((LinkButton)sender).CommandArgument);
                // The grid is rebound and the message shown only when DeleteTyped returns true;
                // otherwise the page stays as it was, with no message.
                if (xData.DeleteTyped("recId", diagnosisId.ToString(), typeof(oMedicalDiagnosis), "pal_"))
                {
                    BindGrid();
                    pnlResult.Visible = true;
                    lblResult.Text = "the selected Diagnosis was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            oMedicalDiagnosis diagnosis;
            diagnosis = new oMedicalDiagnosis();

            // A session entry means an edit was started in lnkEdit_Click or by an earlier save.
            // The form is applied over the stored object, so its recId and other fields are kept.
            if (utils.verifySession("Diagnosis"))
            {
                // Existing Diagnosis update
                diagnosis = (oMedicalDiagnosis)Session["Diagnosis"];
                SaveFormValues(ref diagnosis);
                if (xData.UpdateTyped("recId", diagnosis.recId.ToString(), typeof(oMedicalDiagnosis), diagnosis, "pal_"))
                {
                    // The updated object is stored back so repeated saves keep updating the same
                    // record.
                    Session["Diagnosis"] = diagnosis;
                    BindGrid();
                    pnlResult.Visible = true;
                    lblResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // New Diagnosis save
                SaveFormValues(ref diagnosis);
                // SaveTyped's return value is taken as the new recId, and a value above 0 counts
                // as success. Keeping the object in session makes a second click on Save update
                // this record rather than insert another.
                diagnosis.recId = xData.SaveTyped("recId", typeof(oMedicalDiagnosis), diagnosis, "pal_");
                if (diagnosis.recId > 0)
                {
                    Session["Diagnosis"] = diagnosis;
                    BindGrid();
                    pnlResult.Visible = true;
                    lblResult.Text = "your Diagnosis was created successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Clearing the session before returning to the list means the next save starts a new
            // record.
            utils.disposeSession("Diagnosis");
            BindGrid();
            TogglePanels("pnlDiagnosisList");
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Diagnosis"], true);
            Response.Redirect("/error", false);
        }
    }

    #region Category Data

    protected void lnkAddCategory_Click(object sender, EventArgs e)
    {
        try
        {
            // Removing Session["Category"] sends the next btnSaveCat_Click down the insert branch.
            utils.disposeSession("Category");
            oMedicalDiagnosisCategory category = new oMedicalDiagnosisCategory();
            PopulateFormValuesCat(category);
            TogglePanelsCat("pnlCategoryPage");
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Category"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkEditCat_Click(object sender, EventArgs e)
    {
        try
        {
            oMedicalDiagnosisCategory category;
            category = new oMedicalDiagnosisCategory();
            // Same flow as lnkEdit_Click: CommandArgument is parsed as the recId, only a positive
            // id is looked up, and only the first match fills the form and Session["Category"].
            if (sender.GetType() == typeof(LinkButton))
            {
                int i = int.Parse(((LinkButton)sender).CommandArgument);
                if (i > 0)
                {
                    foreach (oMedicalDiagnosisCategory c in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalDiagnosisCategory), "recId", i.ToString(), "", "pal_"))
                    {
                        category = c;
                        PopulateFormValuesCat(category);
                        Session["Category"] = category;
                        break;
                    }
                    TogglePanelsCat("pnlCategoryPage");
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Category"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void lnkRemoveCat_Click(object sender, EventArgs e)
    {
        try
        {
            if (sender.GetType() == typeof(LinkButton))
            {
                int categoryId = int.Parse(((LinkButton)sender).CommandArgument);
                // After a delete, the category repeater and the diagnosis form's category dropdown
                // are both rebound. Diagnosis rows that still carry the deleted id show a blank
                // category the next time BindGrid runs.
                if (xData.DeleteTyped("recId", categoryId.ToString(), typeof(oMedicalDiagnosisCategory), "pal_"))
                {
                    BindCatGrid();
                    BindCategory();
                    pnlCategoryResult.Visible = true;
                    lblCategoryResult.Text = "the selected Category was deleted successfully.";
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Category"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnSaveCat_Click(object sender, EventArgs e)
    {
        try
        {
            oMedicalDiagnosisCategory category;
            category = new oMedicalDiagnosisCategory();

            if (utils.verifySession("Category"))
            {
                // Existing Category update
                category = (oMedicalDiagnosisCategory)Session["Category"];
                // The form is applied over the category held in session, so its recId is kept for
                // UpdateTyped.
                SaveFormValuesCat(ref category);
                if (xData.UpdateTyped("recId", category.recId.ToString(), typeof(oMedicalDiagnosisCategory), category, "pal_"))
                {
                    Session["Category"] = category;
                    BindCatGrid();
                    BindCategory();
                    pnlCategoryResult.Visible = true;
                    lblCategoryResult.Text = "your changes were updated successfully.";
                }
            }
            else
            {
                // New Category save
                if (!xData.VerifyExists("recId", typeof(oMedicalDiagnosisCategory), "category", txtCategory.Value))
                {
                    // Reached only when VerifyExists finds no category with the typed name. The
                    // check reads txtCategory.Value and runs only on insert.
                    SaveFormValuesCat(ref category);
                    category.recId = xData.SaveTyped("recId", typeof(oMedicalDiagnosisCategory), category, "pal_");
                    if (category.recId > 0)
                    {
                        // Keeping the new category in session makes a further save update it
                        // instead of inserting a duplicate.
                        Session["Category"] = category;
                        BindCatGrid();
                        BindCategory();
                        pnlCategoryResult.Visible = true;
                        lblCategoryResult.Text = "your Category was created successfully.";
                    }
                }
                else
                {
                    // For a duplicate name nothing is saved, and the form stays open showing this
                    // message.
                    pnlCategoryResult.Visible = true;
                    lblCategoryResult.Text = "This category already exists on the system";
                }
            }
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Category"], true);
            Response.Redirect("/error", false);
        }
    }

    protected void btnCancelCat_Click(object sender, EventArgs e)
    {
        try
        {
            // Clears the edited category so the next save inserts, then returns to the list.
            utils.disposeSession("Category");
            BindCatGrid();
            TogglePanelsCat("pnlCategoryList");
        }
        catch (Exception ex)
        {
            exception.HandleException("Diagnosis:", MethodBase.GetCurrentMethod().Name, ex, Session["Category"], true);
            Response.Redirect("/error", false);
        }
    }
    #endregion
}
