/*
 * Holds one medical administrator row as plain settable properties with no logic or validation, so
 * any value, including null strings, can be assigned.
 */
using System;

/// <summary>
/// A medical administrator.
/// </summary>
public class oMedicalAdministrator
{
    public int recId { get; set; }
    public string medSchemeName { get; set; }
    public string administratorName { get; set; }
    public string msDestinationCode { get; set; }
    public string msQEDICode { get; set; }
    public bool msMSVAllowed { get; set; }
    public bool msReversalAllowed { get; set; }
    public DateTime dateUpdated { get; set; }
    /// <summary>
    /// Like dateUpdated, msEndDate is DateTime.MinValue until it is assigned.
    /// </summary>
    public DateTime msEndDate { get; set; }
}
