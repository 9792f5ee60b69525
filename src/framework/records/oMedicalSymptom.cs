/// <summary>
/// A symptom, for a patient type.
/// </summary>
public class oMedicalSymptom
{
    public int recId { get; set; }
    public int patientType { get; set; }
    public string symptom { get; set; }
    public bool isActive { get; set; }
}
