/// <summary>
/// An ICD10 code.
/// </summary>
public class oMedicalICD10
{
    public int recId { get; set; }
    public string icdCode { get; set; }
    public string icdDescription { get; set; }
    /// <summary>
    /// isActive and isExternal are both false until set, and nothing here enforces either.
    /// </summary>
    public bool isActive { get; set; }
    public bool isExternal { get; set; }
}
