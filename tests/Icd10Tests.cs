/*
 * Covers the ICD10 screen end to end in one test. It adds two codes and refuses a third that
 * reuses a code. It then edits a description and the external flag, and removes a code. Each step
 * returns to the list with btnCancel before the next, so the row counts and edit links are read
 * from the list page.
 */
using System.Threading.Tasks;
using Xunit;

[Collection("site")]
public class Icd10Tests
{
    private readonly Site site;
    public Icd10Tests(Site site) { this.site = site; }

    /// <summary>
    /// Starts from the list page, where btnNewICD10 is shown, and saves at once. The caller checks
    /// the message and must click btnCancel to get back to the list.
    /// </summary>
    private static async Task Add(Browser browser, string code, string description)
    {
        await browser.Click("btnNewICD10");
        browser.Set("txtCode", code);
        browser.Set("txtDescription", description);
        await browser.Click("btnSave");
    }

    [Fact]
    public async Task Icd10CodesAreAddedListedEditedAndRemoved()
    {
        var browser = new Browser(site);
        await browser.Open("icd10");
        await Add(browser, "J13.1", "Pneumonia");
        Assert.Contains("your ICD10 was created successfully.", browser.Html);
        await browser.Click("btnCancel");
        await Add(browser, "J13.2", "Bronchitis");
        await browser.Click("btnCancel");
        Assert.Equal(1, browser.Rows("J13.1"));
        Assert.Equal(1, browser.Rows("J13.2"));

        // Reuses J13.1 with a new description, so the refusal must come from the code alone.
        // Rows("Again") staying at 0 shows nothing was stored.
        await Add(browser, "J13.1", "Again");
        Assert.Contains("An ICD10 with this code already exists on the system", browser.Html);
        await browser.Click("btnCancel");
        Assert.Equal(1, browser.Rows("J13.1"));
        Assert.Equal(0, browser.Rows("Again"));

        await browser.Click("lnkEdit", "J13.2");
        Assert.Equal("Bronchitis", browser.Value("txtDescription"));
        browser.Set("txtDescription", "Acute bronchitis");
        await browser.Check("chkExternal", true);
        await browser.Click("btnSave");
        Assert.Contains("your changes were updated successfully.", browser.Html);
        await browser.Click("btnCancel");
        await browser.Click("lnkEdit", "J13.2");
        Assert.Equal("Acute bronchitis", browser.Value("txtDescription"));
        Assert.True(browser.IsChecked("chkExternal"));
        await browser.Click("btnCancel");

        // Removes J13.1 only. J13.2 must still be listed afterwards, which shows the delete is
        // limited to the chosen row.
        await browser.Click("lnkRemove", "J13.1");
        Assert.Contains("the selected ICD10 was deleted successfully.", browser.Html);
        Assert.Equal(0, browser.Rows("J13.1"));
        Assert.Equal(1, browser.Rows("J13.2"));
    }
}
