/// <summary>
/// A doctor, a member of a practice or an assistant.
/// </summary>
public class oMedicalDoctor
{
    /// <summary>
    /// Every property is a plain auto-property with no checks, so recId stays 0 and the strings
    /// stay null until a caller fills them.
    /// </summary>
    public int recId { get; set; }
    public string title { get; set; }
    public string name { get; set; }
    public string surname { get; set; }
    public string initials { get; set; }
    public string tel { get; set; }
    public string fax { get; set; }
    public string mobile { get; set; }
    public string email { get; set; }
    public string BHFRegNo { get; set; }
    public string HPCSARegNo { get; set; }
    public string address1 { get; set; }
    public string address2 { get; set; }
    public string address3 { get; set; }
    public string postalCode { get; set; }
    /// <summary>
    /// isMember and practiceId are separate values, and nothing here ties one to the other.
    /// </summary>
    public bool isMember { get; set; }
    public int practiceId { get; set; }
    /// <summary>
    /// assistantType is a plain int stored beside isAssistant, and no rule here checks one against
    /// the other.
    /// </summary>
    public bool isAssistant { get; set; }
    public int assistantType { get; set; }
}
