/// <summary>
/// A medical practice.
/// </summary>
public class oMedicalPractice
{
    public int recId { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public string qualifications { get; set; }
    public string tel { get; set; }
    public string fax { get; set; }
    public string mobile { get; set; }
    public string email { get; set; }
    public string practiceNo { get; set; }
    public string HPCSANo { get; set; }
    public string postal1 { get; set; }
    public string postal2 { get; set; }
    public string postal3 { get; set; }
    public string postalCode { get; set; }
    /// <summary>
    /// The bank details are free strings with no format check, and keeping branchCode and accountNo
    /// as text preserves any leading zeros.
    /// </summary>
    public string bank { get; set; }
    public string branch { get; set; }
    public string branchCode { get; set; }
    public string accountNo { get; set; }
    public string accountType { get; set; }
    public string incNum { get; set; }
    /// <summary>
    /// isAstPaymentExVat and vatRate are stored separately, and this class applies neither to any
    /// amount.
    /// </summary>
    public bool isAstPaymentExVat { get; set; }
    /// <summary>
    /// vatRate is an int, so it holds only whole numbers, such as 15 but not 15.5. It is 0 until
    /// set.
    /// </summary>
    public int vatRate { get; set; }
}
