/// <summary>
/// A medical scheme, with its tariff plan and medical administrator.
/// </summary>
public class oMedicalScheme
{
    public int recId { get; set; }
    public string code { get; set; }
    public string name { get; set; }
    public string tel { get; set; }
    public string fax { get; set; }
    public string email { get; set; }
    public string address1 { get; set; }
    public string address2 { get; set; }
    public string address3 { get; set; }
    public string postCode { get; set; }
    /// <summary>
    /// claimActivationCode and claimActivated are set independently, and no check ties the flag to
    /// the code.
    /// </summary>
    public string claimActivationCode { get; set; }
    public bool claimActivated { get; set; }
    public string notes { get; set; }
    /// <summary>
    /// planCode and msDestinationCode are plain strings, and nothing here checks that a matching
    /// plan or administrator exists.
    /// </summary>
    public string planCode { get; set; }
    public string msDestinationCode { get; set; }
}
