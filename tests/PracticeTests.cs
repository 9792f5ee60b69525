/*
 * Drives the practices, doctors and medical schemes screens through a browser on the shared site.
 * Each test uses its own names, emails and codes, because records from other tests stay in the
 * database. Practices and doctors refuse a duplicate email, and medical schemes refuse a duplicate
 * code. The doctor test also covers form fields that appear and disappear as check boxes change.
 * One test submits a VAT rate the site rejects and expects the error page, a line in the site's
 * error log, and no stored practice.
 */
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The practices, doctors and medical schemes screens, and the failure path.
/// </summary>
[Collection("site")]
public class PracticeTests
{
    private readonly Site site;
    public PracticeTests(Site site) { this.site = site; }

    /// <summary>
    /// Opens the practices list first, so it can be called from any page. The VAT rate defaults to
    /// "15". The caller reads the outcome from the page left after btnSave.
    /// </summary>
    private static async Task AddPractice(Browser browser, string name, string email, string vatRate = "15")
    {
        await browser.Open("practices");
        await browser.Click("btnNewPractice");
        browser.Set("txtName", name);
        browser.Set("txtEmail", email);
        browser.Set("txtVatRate", vatRate);
        await browser.Click("btnSave");
    }

    [Fact]
    public async Task PracticesAreListedByNameAndKeepTheirVatRate()
    {
        var browser = new Browser(site);
        await AddPractice(browser, "Zulu Clinic", "zulu@clinic.test");
        Assert.Contains("your Practice was created successfully.", browser.Html);
        await AddPractice(browser, "Alpha Surgery", "alpha@surgery.test", "14");
        // A new name with Alpha Surgery's email is refused, so the duplicate rule is tied to the
        // email and not the name.
        await AddPractice(browser, "Other Surgery", "alpha@surgery.test");
        Assert.Contains("An Practice with this email already exists on the system", browser.Html);
        await browser.Click("btnCancel");
        Assert.Equal(0, browser.Rows("Other Surgery"));
        // Alpha Surgery must be listed above Zulu Clinic even though it was added later, so the
        // list is ordered by name.
        Assert.True(browser.Html.IndexOf("Alpha Surgery") < browser.Html.IndexOf("Zulu Clinic"));

        await browser.Click("lnkEdit", "Alpha Surgery");
        Assert.Equal("14", browser.Value("txtVatRate"));
        browser.Set("txtTel", "021 555 0101");
        await browser.Click("btnSave");
        Assert.Contains("your changes were updated successfully.", browser.Html);
        await browser.Click("btnCancel");
        await browser.Click("lnkEdit", "Alpha Surgery");
        Assert.Equal("021 555 0101", browser.Value("txtTel"));
        // Saving only a new phone number must leave the VAT rate at 14.
        Assert.Equal("14", browser.Value("txtVatRate"));
        await browser.Click("btnCancel");
        await browser.Click("lnkRemove", "Zulu Clinic");
        Assert.Equal(0, browser.Rows("Zulu Clinic"));
    }

    [Fact]
    public async Task AFailingHandlerIsLoggedAndLandsOnTheErrorPage()
    {
        var browser = new Browser(site);
        // A VAT rate of "15.5" makes the save fail. The test then expects the error page, the
        // logged message and no stored practice.
        await AddPractice(browser, "Broken Practice", "broken@practice.test", "15.5");
        Assert.Equal("/error", browser.Url.AbsolutePath);
        Assert.Contains("Something went wrong", browser.Html);
        // site.Log reads the error log from the site's data folder, so this checks that the
        // failure was written there with the screen and method names.
        Assert.Contains("Practices: SavePageFormValues: Invalid VAT Rate.", site.Log);
        await browser.Open("practices");
        Assert.Equal(0, browser.Rows("Broken Practice"));
    }

    [Fact]
    public async Task DoctorsBelongToAPracticeAndMayAssist()
    {
        var browser = new Browser(site);
        await AddPractice(browser, "Doctors Practice", "doctors@practice.test");
        await browser.Open("doctors");
        foreach (var (name, email) in new[] { ("Anna", "anna@doc.test"), ("Ben", "ben@doc.test"), ("Carl", "anna@doc.test") })
        {
            await browser.Click("btnNewDoctor");
            // Checked on every new form: the practice list is absent until the member box is
            // ticked.
            Assert.DoesNotContain("ddPractices", browser.Html);
            if (name == "Anna")
            {
                await browser.Check("chkMember", true);
                await browser.Check("chkMember", false);
                Assert.DoesNotContain("ddPractices", browser.Html);
                await browser.Check("chkMember", true);
                await browser.Select("ddPractices", "Doctors Practice");
                await browser.Check("chkIsAssistant", true);
                await browser.Select("ddAssistantType", "second assistant");
            }
            browser.Set("txtTitle", "Dr");
            browser.Set("txtName", name);
            browser.Set("txtSurname", "Smith");
            browser.Set("txtEmail", email);
            await browser.Click("btnSave");
            Assert.Contains(name == "Carl" ? "An Doctor with this email already exists on the system" : "your Doctor was created successfully.", browser.Html);
            await browser.Click("btnCancel");
        }
        Assert.Equal(0, browser.Rows("Carl"));

        await browser.Click("lnkEdit", "Anna");
        Assert.True(browser.IsChecked("chkMember"));
        Assert.Equal("Doctors Practice", browser.SelectedText("ddPractices"));
        Assert.True(browser.IsChecked("chkIsAssistant"));
        Assert.Equal("second assistant", browser.SelectedText("ddAssistantType"));
        // Unticking the assistant box must remove the assistant type list from the page.
        await browser.Check("chkIsAssistant", false);
        Assert.DoesNotContain("ddAssistantType", browser.Html);
        await browser.Click("btnCancel");
        await browser.Click("btnNewDoctor");
        await browser.Check("chkMember", true);
        // A new doctor form must start at the placeholder practice, not carry over Anna's practice
        // from the edit before it.
        Assert.Equal("select a practice..", browser.SelectedText("ddPractices"));
        await browser.Click("btnCancel");
        await browser.Click("lnkRemove", "Ben");
        Assert.Contains("the selected Doctor was deleted successfully.", browser.Html);
        Assert.Equal(0, browser.Rows("Ben"));
    }

    [Fact]
    public async Task MedicalSchemesOfferPlansAndAdministrators()
    {
        var browser = new Browser(site);
        // Creates a tariff plan and a medical administrator first, so the scheme form has one
        // entry in each list to choose.
        await browser.Open("tariffs");
        await browser.Click("btnNewTariff");
        browser.Set("txtCode", "S3P");
        browser.Set("txtName", "Scheme plan");
        await browser.Click("btnSave");
        await browser.Open("medadmins");
        await browser.Click("btnNewMedicalAdmin");
        browser.Set("txtMedicalSchemeName", "Medshield");
        browser.Set("txtDSCode", "MS01");
        await browser.Click("btnSave");

        await browser.Open("schemes");
        foreach (string code in new[] { "S301", "S302", "S301" })
        {
            await browser.Click("btnNewMedicalScheme");
            // Only S301 gets an administrator and a plan. The third pass, S301 again, sets them
            // too, but its save is refused as a duplicate.
            if (code == "S301") await browser.Select("ddMedAdmin", "Medshield - MS01");
            if (code == "S301") await browser.Select("ddTariffPlans", "Scheme plan");
            browser.Set("txtCode", code);
            browser.Set("txtName", "Scheme " + code);
            browser.Set("txtEmail", code + "@scheme.test");
            await browser.Click("btnSave");
            // A refused save must show the scheme's duplicate message. A successful save must
            // leave no txtCode field on the page.
            if (browser.Html.Contains("already exists")) Assert.Contains("An Medical Scheme with this code already exists on the system", browser.Html);
            else Assert.Null(browser.Value("txtCode"));
            await browser.Click("btnCancel");
        }
        Assert.Equal(1, browser.Rows("S301"));

        await browser.Click("lnkEdit", "S301");
        // The edit form offers no code field, so the code cannot be changed. Only the name is
        // edited below.
        Assert.Null(browser.Value("txtCode"));
        Assert.Equal("Medshield - MS01", browser.SelectedText("ddMedAdmin"));
        Assert.Equal("Scheme plan", browser.SelectedText("ddTariffPlans"));
        browser.Set("txtName", "Renamed scheme");
        await browser.Click("btnSave");
        await browser.Click("btnCancel");
        // One row must show both the unchanged code and the new name.
        Assert.Equal(1, browser.Rows("S301", "Renamed scheme"));
        await browser.Click("lnkRemove", "S302");
        Assert.Equal(0, browser.Rows("S302"));
    }
}
