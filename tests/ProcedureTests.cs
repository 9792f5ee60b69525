/*
 * Drives the tariff plan and procedure screens through a browser on the shared site, using codes
 * no other test uses. Rates are read and set from a procedure's edit form after choosing a plan.
 * The helpers Rate and ApplyRate both go through that form. The tests check several rules: a new
 * plan gives every existing procedure a rate of 0.00; a new procedure gets a rate in every plan;
 * removing and re-creating a plan or procedure starts again at 0.00; and a rate is applied to one
 * plan or to all. The last test builds a macro procedure from lines that take their rate from the
 * chosen plan.
 */
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The tariff plans and procedures screens: rates per plan and procedure, and macro procedures.
/// </summary>
[Collection("site")]
public class ProcedureTests
{
    private readonly Site site;
    public ProcedureTests(Site site) { this.site = site; }

    private static async Task AddPlan(Browser browser, string code, string name, string inHospitalPercent = "0")
    {
        await browser.Open("tariffs");
        await browser.Click("btnNewTariff");
        browser.Set("txtCode", code);
        browser.Set("txtName", name);
        browser.Set("txtIHPercent", inHospitalPercent);
        await browser.Click("btnSave");
    }

    /// <summary>
    /// The code type defaults to "Standard". The caller reads the outcome from the page left after
    /// btnSave.
    /// </summary>
    private static async Task AddProcedure(Browser browser, string code, string description, string codeType = "Standard")
    {
        await browser.Open("procedures");
        await browser.Click("btnNewProcedure");
        await browser.Select("ddCodeTypes", codeType);
        browser.Set("txtCode", code);
        browser.Set("txtDescription", description);
        await browser.Click("btnSave");
    }

    /// <summary>The rate the procedure's edit form shows for the plan.</summary>
    private static async Task<string> Rate(Browser browser, string code, string plan)
    {
        // Opens the list each time, so it can be called from any page. It leaves the edit form
        // open with the plan selected, which ApplyRate relies on.
        await browser.Open("procedures");
        await browser.Click("lnkEdit", code);
        await browser.Select("ddTariffPlans", plan);
        return browser.Value("txtRate");
    }

    private static async Task ApplyRate(Browser browser, string code, string plan, string rate, bool allPlans = false)
    {
        // Uses Rate only to reach the edit form with the plan selected. The returned rate is not
        // needed.
        await Rate(browser, code, plan);
        browser.Set("txtRate", rate);
        // Sets the box to allPlans in both cases, so a false value clears it and the rate goes to
        // the selected plan only.
        await browser.Check("chkApplyRate", allPlans);
        await browser.Click("btnApplyRate");
        Assert.Contains(allPlans ? "All plans were updated." : "Plan successfully updated.", browser.Html);
    }

    [Fact]
    public async Task TariffPlansGetARateForEveryProcedureAndTakeThemAlong()
    {
        var browser = new Browser(site);
        await AddProcedure(browser, "T501", "Consultation");
        await AddProcedure(browser, "T502", "Dressing");
        await AddPlan(browser, "T5A", "Plan five");
        Assert.Contains("your Tariff was created successfully.", browser.Html);
        // After a successful save, the page must have no txtCode field.
        Assert.Null(browser.Value("txtCode"));
        await AddPlan(browser, "T5A", "Plan five again");
        Assert.Contains("A Tariff with this code already exists on the system", browser.Html);
        await browser.Click("btnCancel");
        Assert.Equal(1, browser.Rows("T5A"));

        // Both procedures existed before plan T5A was created, and each must show 0.00 in it.
        Assert.Equal("0.00", await Rate(browser, "T501", "Plan five"));
        Assert.Equal("0.00", await Rate(browser, "T502", "Plan five"));
        await ApplyRate(browser, "T501", "Plan five", "55");

        await browser.Open("tariffs");
        await browser.Click("lnkRemove", "T5A");
        Assert.Contains("the selected tariff was deleted successfully.", browser.Html);
        Assert.Equal(0, browser.Rows("T5A"));
        await AddPlan(browser, "T5A", "Plan five");
        // T501 had 55 in the removed plan. The re-created plan with the same code and name must
        // show 0.00, so the old rate was not kept.
        Assert.Equal("0.00", await Rate(browser, "T501", "Plan five"));

        await AddPlan(browser, "T5B", "Plan five B", "ten");
        Assert.Equal("/error", browser.Url.AbsolutePath);
        await browser.Open("tariffs");
        Assert.Equal(0, browser.Rows("T5B"));
    }

    [Fact]
    public async Task ProceduresShowTheirCodeTypeAndGetARateInEveryPlan()
    {
        var browser = new Browser(site);
        await AddPlan(browser, "T6A", "Plan six A");
        await AddPlan(browser, "T6B", "Plan six B");
        await browser.Open("procedures");
        await browser.Click("btnNewProcedure");
        await browser.Select("ddCodeTypes", "Consumable");
        // Choosing Consumable shows these two consumable options in this order and hides the
        // modifier field.
        Assert.Equal(new[] { "material", "medicine" }, browser.Options("ddConsumableCode"));
        Assert.DoesNotContain("txtModifier", browser.Html);
        await browser.Select("ddCodeTypes", "Modifier");
        Assert.DoesNotContain("ddConsumableCode", browser.Html);
        browser.Set("txtCode", "T601");
        browser.Set("txtDescription", "Assistant");
        browser.Set("txtModifier", "12.5");
        await browser.Click("btnSave");
        Assert.Contains("your Procedure was created successfully.", browser.Html);
        await AddProcedure(browser, "T602", "Plaster");
        await AddProcedure(browser, "T601", "Assistant again");
        Assert.Contains("A Procedure with this code already exists on the system", browser.Html);
        await browser.Click("btnCancel");
        Assert.Equal(1, browser.Rows("T601"));

        await browser.Click("lnkEdit", "T601");
        // "12.5" was typed, and the form shows it back with two decimals as "12.50".
        Assert.Equal("12.50", browser.Value("txtModifier"));
        Assert.Equal("Modifier", browser.SelectedText("ddCodeTypes"));
        // T601 was created after both plans, and it must still show 0.00 in each of them.
        Assert.Equal("0.00", await Rate(browser, "T601", "Plan six A"));
        Assert.Equal("0.00", await Rate(browser, "T601", "Plan six B"));
        await ApplyRate(browser, "T601", "Plan six B", "9");

        await browser.Open("procedures");
        await browser.Click("lnkRemove", "T601");
        Assert.Contains("the selected Procedure was deleted successfully.", browser.Html);
        Assert.Equal(0, browser.Rows("T601"));
        await AddProcedure(browser, "T601", "Assistant");
        // After T601 is removed and re-created, its rate in Plan six B is 0.00 again, not the 9
        // applied before.
        Assert.Equal("0.00", await Rate(browser, "T601", "Plan six B"));
    }

    [Fact]
    public async Task RatesApplyToTheChosenPlanOrToEveryPlan()
    {
        var browser = new Browser(site);
        await AddPlan(browser, "T7A", "Plan seven A");
        await AddPlan(browser, "T7B", "Plan seven B");
        await AddProcedure(browser, "T701", "X-ray");
        // Trace: applying 100 to plan A alone leaves B at 0.00. Applying 200 with the all-plans
        // box ticked then sets both A and B to 200.00.
        await ApplyRate(browser, "T701", "Plan seven A", "100");
        Assert.Equal("0.00", await Rate(browser, "T701", "Plan seven B"));
        Assert.Equal("100.00", await Rate(browser, "T701", "Plan seven A"));
        await ApplyRate(browser, "T701", "Plan seven A", "200", true);
        Assert.Equal("200.00", await Rate(browser, "T701", "Plan seven B"));
        Assert.Equal("200.00", await Rate(browser, "T701", "Plan seven A"));
    }

    [Fact]
    public async Task MacroProceduresKeepTheirLines()
    {
        var browser = new Browser(site);
        await AddPlan(browser, "DISC", "Discount");
        await AddProcedure(browser, "T801", "Cast");
        await AddProcedure(browser, "T802", "Sling");
        await AddProcedure(browser, "T803", "Old macro", "Macro");
        await ApplyRate(browser, "T801", "Discount", "40");
        await ApplyRate(browser, "T802", "Discount", "60");

        await browser.Open("procedures");
        await browser.Click("btnNewProcedure");
        await browser.Select("ddCodeTypes", "Macro");
        Assert.Contains("T801 - Cast", browser.Options("ddMacroProcedure"));
        Assert.Contains("T802 - Sling", browser.Options("ddMacroProcedure"));
        Assert.DoesNotContain("T803 - Old macro", browser.Options("ddMacroProcedure"));
        browser.Set("txtCode", "T810");
        browser.Set("txtDescription", "Fracture set");
        foreach (var (line, rate) in new[] { ("T801 - Cast", "40"), ("T802 - Sling", "60") })
        {
            await browser.Select("ddMacroProcedure", line);
            Assert.Equal(rate, browser.Value("txtMacroRate"));
            browser.Set("txtMacroQty", "2");
            await browser.Click("btnAddMacroProcedure");
        }
        await browser.Click("lnkEditMacro", "T801 - Cast");
        Assert.Equal("2", browser.Value("txtMacroQty"));
        browser.Set("txtMacroQty", "3");
        await browser.Click("btnAddMacroProcedure");
        await browser.Click("lnkRemoveMacro", "T802 - Sling");
        // After T802 is removed, only the T801 line must remain in the macro lines before saving.
        Assert.Equal(0, browser.Rows("lnkRemoveMacro", "T802 - Sling"));
        Assert.Equal(1, browser.Rows("lnkRemoveMacro", "T801 - Cast"));
        await browser.Click("btnSave");
        Assert.Contains("your Procedure was created successfully.", browser.Html);

        await browser.Open("procedures");
        await browser.Click("lnkEdit", "T810");
        // After reopening the saved macro, exactly one line must show code T801, quantity 3 and
        // rate 40 in separate cells.
        Assert.Equal(1, browser.Rows("lnkRemoveMacro", "<td>T801 - Cast</td>", "<td>3</td>", "<td>40</td>"));
        Assert.Equal(0, browser.Rows("lnkRemoveMacro", "T802 - Sling"));
    }
}
