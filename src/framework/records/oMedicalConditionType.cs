/// <summary>
/// A condition type (lookup row).
/// </summary>
public class oMedicalConditionType
{
    public int recId { get; set; }
    public string conditionType { get; set; }
}
