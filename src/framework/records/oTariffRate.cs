/// <summary>
/// The rate of a procedure in a tariff plan.
/// </summary>
public class oTariffRate
{
    public int recId { get; set; }
    public string planCode { get; set; }
    public string procedureCode { get; set; }
    public decimal rate { get; set; }
}
