/// <summary>
/// A patient type (lookup row).
/// </summary>
public class oMedicalPatientType
{
    public int recId { get; set; }
    public string patientType { get; set; }
}
