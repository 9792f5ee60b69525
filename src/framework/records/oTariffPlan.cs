/// <summary>
/// A tariff plan.
/// </summary>
public class oTariffPlan
{
    public int recId { get; set; }
    public string code { get; set; }
    public string name { get; set; }
    public string notes { get; set; }
    public int liableIndicator { get; set; }
    public bool claimActivated { get; set; }
    /// <summary>
    /// iHPercent and oHPercent are decimals with no range check, and nothing here applies them to
    /// any rate.
    /// </summary>
    public decimal iHPercent { get; set; }
    public decimal oHPercent { get; set; }
}
