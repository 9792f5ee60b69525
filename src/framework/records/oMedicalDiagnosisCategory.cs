/// <summary>
/// A diagnosis category.
/// </summary>
public class oMedicalDiagnosisCategory
{
    public int recId { get; set; }
    public string category { get; set; }
    public int sequence { get; set; }
    public bool isActive { get; set; }
}
