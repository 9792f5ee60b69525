/// <summary>
/// A practice extra.
/// </summary>
public class oMedicalPracticeExtra
{
    public int recId { get; set; }
    public string practiceExtra { get; set; }
    public bool isActive { get; set; }
}
