using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services;

public interface IAsmExportService
{
    /// <summary>
    /// The listing as 8051 assembler source.
    /// </summary>
    string ExportAsm(IEnumerable<ListingLine> listing);
}
