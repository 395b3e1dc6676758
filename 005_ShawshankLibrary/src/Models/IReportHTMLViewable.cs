/*
 * Lets an implementing type render its report as one HTML string.
 */
namespace ShawshankLibrary.Models
{
    public interface IReportHTMLViewable
    {
        string GenerateHTMLReport();
    }
}
