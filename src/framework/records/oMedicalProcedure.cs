/// <summary>
/// A procedure: standard, consumable, modifier or macro (a list of procedures stored as id|qty|rate,...).
/// </summary>
public class oMedicalProcedure
{
    public int recId { get; set; }
    public string code { get; set; }
    public string description { get; set; }
    public string procedureAbbreviation { get; set; }
    /// <summary>
    /// codeType holds the numeric value of enums.procedureCodeType, such as 3 for Macro, but an int
    /// is never checked against that enum's range.
    /// </summary>
    public int codeType { get; set; }
    public int stockType { get; set; }
    public string comments { get; set; }
    public string nappi { get; set; }
    public string nappiSuffix { get; set; }
    public string icd1 { get; set; }
    public string icd2 { get; set; }
    public string icd3 { get; set; }
    public string icd4 { get; set; }
    public bool claimActive { get; set; }
    public bool nonSurgical { get; set; }
    public bool additionalDescription { get; set; }
    public string additionalDescriptionOptions { get; set; }
    /// <summary>
    /// modifier is a decimal with no range check.
    /// </summary>
    public decimal modifier { get; set; }
    /// <summary>
    /// consumableCode and macroProcedures start as string.Empty rather than null, so a new
    /// procedure has no consumable code and an empty macro list.
    /// </summary>
    public string consumableCode { get; set; } = string.Empty;
    public string macroProcedures { get; set; } = string.Empty;
    /// <summary>
    /// useMacroRate is a plain flag, and this class neither reads it nor parses macroProcedures.
    /// </summary>
    public bool useMacroRate { get; set; }
}
