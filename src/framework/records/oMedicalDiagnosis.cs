/// <summary>
/// A diagnosis, in a category, with its primary ICD10 code.
/// </summary>
public class oMedicalDiagnosis
{
    public int recId { get; set; }
    public int categoryId { get; set; }
    public string diagnosis { get; set; }
    public int primaryICD10Id { get; set; }
    public int sequence { get; set; }
    public bool isActive { get; set; }
}
