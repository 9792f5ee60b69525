/// <summary>
/// A condition, of a condition type and a patient type.
/// </summary>
public class oMedicalCondition
{
    public int recId { get; set; }
    public int conditionType { get; set; }
    public int patientType { get; set; }
    public string condition { get; set; }
    public bool isActive { get; set; }
    public int sequence { get; set; }
}
