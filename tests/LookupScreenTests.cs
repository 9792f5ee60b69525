/*
 * Drives the lookup screens through a browser against the one shared site. Each test creates
 * records with names no other test uses, because records stay in the site's database between
 * tests. The pattern repeats on each screen: create records, submit a duplicate and expect the
 * screen's own refusal message, reopen a record to see its saved values, then edit or remove it.
 * Two tests submit a value the site cannot parse. For those, the shared helper expects the /error
 * page and checks the list for a stray record.
 */
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The screens of conditions, symptoms, traumatic events, practice extras, medical administrators,
/// diagnoses and their categories.
/// </summary>
[Collection("site")]
public class LookupScreenTests
{
    private readonly Site site;
    public LookupScreenTests(Site site) { this.site = site; }

    /// <summary>Saves the form; a value that cannot be read lands on /error and stores no record.</summary>
    private static async Task SaveLandsOnErrorAndStoresNothing(Browser browser, string screen, string text)
    {
        await browser.Click("btnSave");
        Assert.Equal("/error", browser.Url.AbsolutePath);
        // Reopens the list, because the error page has no rows to count.
        await browser.Open(screen);
        Assert.Equal(0, browser.Rows(text));
    }

    [Fact]
    public async Task ConditionsKeepTheirTypesAndRefuseADuplicate()
    {
        var browser = new Browser(site);
        await browser.Open("conditions");
        foreach (var (name, type) in new[] { ("Asthma", "Chronic"), ("Fracture", "Acute") })
        {
            await browser.Click("btnNewCondition");
            // The condition type list holds exactly these two options in this order. The check
            // runs on every pass, so it holds on each fresh form.
            Assert.Equal(new[] { "Acute", "Chronic" }, browser.Options("ddConditionType"));
            await browser.Select("ddConditionType", type);
            await browser.Select("ddPatientType", "Child");
            browser.Set("txtCondition", name);
            browser.Set("txtSequence", "2");
            await browser.Click("btnSave");
            Assert.Contains("your Condition was created successfully.", browser.Html);
            await browser.Click("btnCancel");
        }
        // Matches the first name but leaves the types at their defaults and uses another sequence.
        // The refusal therefore depends on the name alone. The message text, including "An
        // Condition", is compared word for word.
        await browser.Click("btnNewCondition");
        browser.Set("txtCondition", "Asthma");
        browser.Set("txtSequence", "1");
        await browser.Click("btnSave");
        Assert.Contains("An Condition with this code already exists on the system", browser.Html);
        await browser.Click("btnCancel");
        Assert.Equal(1, browser.Rows("Asthma"));

        await browser.Click("lnkEdit", "Asthma");
        // Checks that the types chosen on creation come back when the record is reopened: Chronic
        // for Asthma and Child as the patient type.
        Assert.Equal("Chronic", browser.SelectedText("ddConditionType"));
        Assert.Equal("Child", browser.SelectedText("ddPatientType"));
        browser.Set("txtSequence", "7");
        await browser.Click("btnSave");
        await browser.Click("btnCancel");
        await browser.Click("lnkEdit", "Asthma");
        Assert.Equal("7", browser.Value("txtSequence"));
        await browser.Click("btnCancel");
        await browser.Click("lnkRemove", "Fracture");
        Assert.Equal(0, browser.Rows("Fracture"));

        await browser.Click("btnNewCondition");
        browser.Set("txtCondition", "Migraine");
        // A sequence that is not a number makes the save fail. The helper then confirms that
        // Migraine was not stored.
        browser.Set("txtSequence", "first");
        await SaveLandsOnErrorAndStoresNothing(browser, "conditions", "Migraine");
    }

    [Theory]
    [InlineData("symptoms", "Symptom", "An Symptom with this code already exists on the system")]
    [InlineData("traumaticevents", "TraumaticEvent", "a traumatic event with this code already exists on the system")]
    public async Task PatientTypedRecordsDoTheirWholeRound(string screen, string name, string duplicate)
    {
        var browser = new Browser(site);
        await browser.Open(screen);
        // Three passes make the names "one", "two" and "one" again. For example, with name
        // "Symptom", pass 0 creates "Symptom one", pass 1 creates "Symptom two", and pass 2
        // repeats "Symptom one". Only that last pass must show the screen's duplicate message.
        for (int i = 0; i < 3; i++)
        {
            // i == 1 is the only pass that takes " two". Passes 0 and 2 share " one", which is
            // what produces the duplicate.
            string text = name + (i == 1 ? " two" : " one");
            await browser.Click("btnNew" + name);
            await browser.Select("ddPatientType", "Child");
            browser.Set("txt" + name, text);
            await browser.Click("btnSave");
            // The first two passes accept any text containing "was created successfully." because
            // the wording before it differs between screens. The third pass uses the exact
            // duplicate message from the InlineData.
            Assert.Contains(i < 2 ? "was created successfully." : duplicate, browser.Html);
            await browser.Click("btnCancel");
        }
        Assert.Equal(1, browser.Rows(name + " one"));
        Assert.Equal(1, browser.Rows(name + " two"));

        await browser.Click("lnkEdit", name + " one");
        Assert.Equal("Child", browser.SelectedText("ddPatientType"));
        browser.Set("txt" + name, name + " three");
        await browser.Click("btnSave");
        Assert.Contains("your changes were updated successfully.", browser.Html);
        await browser.Click("btnCancel");
        // After the rename, the old name must be gone, so the edit replaced the record instead of
        // adding a new one.
        Assert.Equal(0, browser.Rows(name + " one"));
        await browser.Click("lnkRemove", name + " three");
        Assert.Equal(0, browser.Rows(name + " three"));
        // Removing the renamed record leaves "two" in place.
        Assert.Equal(1, browser.Rows(name + " two"));
    }

    [Fact]
    public async Task PracticeExtrasAreListedByName()
    {
        var browser = new Browser(site);
        await browser.Open("practiceextras");
        string[] extras = { "Zeta parking", "Alpha coffee", "Zeta parking" };
        for (int i = 0; i < 3; i++)
        {
            await browser.Click("btnNewPracticeExtras");
            browser.Set("txtPracticeExtra", extras[i]);
            await browser.Click("btnSave");
            Assert.Contains(i < 2 ? "your practice extra was created successfully." : "a practice extra like this code already exists on the system", browser.Html);
            await browser.Click("btnCancel");
        }
        Assert.Equal(1, browser.Rows("Zeta parking"));
        // Alpha coffee must appear earlier in the page than Zeta parking, which shows the list is
        // ordered by name and not by creation.
        Assert.True(browser.Html.IndexOf("Alpha coffee") < browser.Html.IndexOf("Zeta parking"));
    }

    [Fact]
    public async Task MedicalAdministratorDatesComeBackAsTyped()
    {
        var browser = new Browser(site);
        await browser.Open("medadmins");
        string[] schemes = { "Discovery", "Bonitas", "Discovery" };
        for (int i = 0; i < 3; i++)
        {
            await browser.Click("btnNewMedicalAdmin");
            browser.Set("txtMedicalSchemeName", schemes[i]);
            // The DS code is the scheme name in upper case, so the third entry repeats both the
            // name and the code of the first.
            browser.Set("txtDSCode", schemes[i].ToUpper());
            browser.Set("txtDateUpdated", "15/03/2024");
            browser.Set("txtEndDate", "31/12/2030");
            await browser.Click("btnSave");
            Assert.Contains(i < 2 ? "your MedicalAdmin was created successfully." : "An Medical Admin with this code already exists on the system", browser.Html);
            await browser.Click("btnCancel");
        }
        Assert.Equal(1, browser.Rows("Discovery"));
        Assert.Equal(1, browser.Rows("Bonitas"));

        await browser.Click("lnkEdit", "Bonitas");
        // Both dates must come back in the same day/month/year text they were typed in.
        Assert.Equal("15/03/2024", browser.Value("txtDateUpdated"));
        Assert.Equal("31/12/2030", browser.Value("txtEndDate"));
        browser.Set("txtEndDate", "01/02/2031");
        await browser.Click("btnSave");
        await browser.Click("btnCancel");
        await browser.Click("lnkEdit", "Bonitas");
        Assert.Equal("01/02/2031", browser.Value("txtEndDate"));
        await browser.Click("btnCancel");

        await browser.Click("btnNewMedicalAdmin");
        browser.Set("txtMedicalSchemeName", "Momentum");
        // A year-first date is not read as a date by this form. The save lands on /error and no
        // Momentum record is stored.
        browser.Set("txtDateUpdated", "2024-03-15");
        await SaveLandsOnErrorAndStoresNothing(browser, "medadmins", "Momentum");
    }

    [Fact]
    public async Task DiagnosesShowTheirCategoryAndIcd10ByName()
    {
        var browser = new Browser(site);
        // Creates ICD10 code I10 first, so the diagnosis form has it to offer in ddICD10.
        await browser.Open("icd10");
        await browser.Click("btnNewICD10");
        browser.Set("txtCode", "I10");
        browser.Set("txtDescription", "Hypertension");
        await browser.Click("btnSave");

        await browser.Open("diagnosis");
        // The third category repeats the first, so it must get "This category already exists on
        // the system". Exactly one Cardiology row is then expected.
        string[] categories = { "Cardiology", "Neurology", "Cardiology" };
        for (int i = 0; i < 3; i++)
        {
            await browser.Click("lnkAddCategory");
            browser.Set("txtCategory", categories[i]);
            await browser.Click("btnSaveCat");
            Assert.Contains(i < 2 ? "your Category was created successfully." : "This category already exists on the system", browser.Html);
            await browser.Click("btnCancelCat");
        }
        Assert.Equal(1, browser.Rows("Cardiology"));

        await browser.Click("btnNewDiagnosis");
        // "select" leads the list and each category appears once, so the refused duplicate added
        // no option.
        Assert.Equal(new[] { "select", "Cardiology", "Neurology" }, browser.Options("ddCategory"));
        await browser.Select("ddCategory", "Cardiology");
        await browser.Select("ddICD10", "I10 Hypertension");
        browser.Set("txtDiagnosis", "Essential hypertension");
        await browser.Click("btnSave");
        Assert.Contains("your Diagnosis was created successfully.", browser.Html);
        await browser.Click("btnCancel");
        // Searches only the page text from the diagnosis name onward. Cardiology must appear in
        // that part, so the diagnosis row shows its category.
        Assert.Contains("Cardiology", browser.Html.Substring(browser.Html.IndexOf("Essential hypertension")));
        Assert.Equal(1, browser.Rows("I10 - Hypertension"));

        await browser.Click("lnkEdit", "Essential hypertension");
        Assert.Equal("I10 Hypertension", browser.SelectedText("ddICD10"));
        await browser.Click("btnCancel");
        await browser.Click("lnkRemoveCat", "Neurology");
        await browser.Click("btnNewDiagnosis");
        Assert.Equal(new[] { "select", "Cardiology" }, browser.Options("ddCategory"));
        await browser.Click("btnCancel");
        await browser.Click("lnkRemove", "Essential hypertension");
        Assert.Equal(0, browser.Rows("Essential hypertension"));
    }
}
