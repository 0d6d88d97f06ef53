/*
 * Holds a named report keyed by Row_ID through [Key], with its content kept as an optional
 * XMLString.
 */
using System.ComponentModel.DataAnnotations;
using Cloud.Sync.Contracts.Interfaces;

namespace Cloud.Sync.Contracts.Entities.BackOffice;

public class CustomReports:ICloudEntity
{
    [Key]
    public int Row_ID { get; set; }
    public string ReportName { get; set; }
    public string? XMLString { get; set; }
}
