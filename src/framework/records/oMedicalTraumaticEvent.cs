/// <summary>
/// A traumatic event, for a patient type.
/// </summary>
public class oMedicalTraumaticEvent
{
    public int recId { get; set; }
    public int patientType { get; set; }
    public string traumaticEvent { get; set; }
    public bool isActive { get; set; }
}
