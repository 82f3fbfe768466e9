using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services;

public interface IReportingService
{
    /// <summary>
    /// The listing as an HTML page.
    /// </summary>
    string BuildHtmlReport(IEnumerable<ListingLine> listing, string title);
}
