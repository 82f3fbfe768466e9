/*
 * Checks the shared application helpers as plain calls with no shared state: the window title
 * built from a file path, product text and file operation; the product metadata and business
 * resources; and the number converter view model, which keeps its decimal, binary and hex text in
 * step and reports bad input in its status message.
 */
using ApplicationBase;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.Tools;

namespace Disassembler.Tests.ApplicationBase;

public class ApplicationBaseTests
{
    /// <summary>
    /// The title is the operation's text, a space, the file name without folder or extension, " -
    /// ", then the product text. None still leaves the leading space, and a null path returns the
    /// product text alone.
    /// </summary>
    [Theory]
    [InlineData(@"C:\work\blink.hex", FileOperationType.Loading, "Loading... blink - 8051 Disassembler 1.0.0")]
    [InlineData(@"C:\work\blink.hex", FileOperationType.Saved, "Saved blink - 8051 Disassembler 1.0.0")]
    [InlineData(@"C:\work\blink.hex", FileOperationType.None, " blink - 8051 Disassembler 1.0.0")]
    [InlineData(null, FileOperationType.None, "8051 Disassembler 1.0.0")]
    public void MiscService_TitlesTheWindowWithTheFileAndTheOperation(string? filePath, FileOperationType operationType, string expected)
    {
        // The path is rewritten with the running platform's separator so the file name is still
        // found off Windows.
        Assert.Equal(expected, MiscService.GetWindowTitle(filePath?.Replace('\\', Path.DirectorySeparatorChar), "8051 Disassembler 1.0.0", operationType));
    }

    [Fact]
    public void ProductMetaInfo_TakesTheProductsRowOfTheBusinessResources()
    {
        var productInfo = new ProductMetaInfo("8051hexExplorer");

        Assert.Equal("8051 Disassembler", productInfo.ProductName);
        Assert.All([productInfo.ProductPageUrl, productInfo.ProductVideoTutorialPageUrl, productInfo.ProductDocumentationPageUrl, productInfo.ProductEulaPageUrl, BusinessResourceFactory.MainWebsiteUrl],
            x => Assert.StartsWith("https://", x));
        Assert.Equal("QuadeTia Inc.", BusinessResourceFactory.CompanyName);
        Assert.StartsWith("https://", BusinessResourceFactory.AppComponentDocUrls["Disassembler8051"]);
    }

    [Fact]
    public void NumberConverterViewModel_ConvertsFromEachBaseToTheOthers()
    {
        // Setting any one base recomputes the other two: 255 gives 11111111 and FF, 1010 gives 10
        // and A, and lowercase 1f is accepted as 31.
        var viewModel = new NumberConverterViewModel { DecimalValue = "255" };
        Assert.Equal(("11111111", "FF"), (viewModel.BinaryValue, viewModel.HexDecimalValue));

        viewModel.BinaryValue = "1010";
        Assert.Equal(("10", "A"), (viewModel.DecimalValue, viewModel.HexDecimalValue));

        viewModel.HexDecimalValue = "1f";
        Assert.Equal(("31", "11111"), (viewModel.DecimalValue, viewModel.BinaryValue));
    }

    [Theory]
    [InlineData("12x", null, null, "Error converting Decimal value")]
    [InlineData(null, "102", null, "Error converting Binary value")]
    [InlineData(null, null, "G1", "Error converting Hex value")]
    public void NumberConverterViewModel_ShowsAnErrorLineOnBadInput(string? decimalValue, string? binaryValue, string? hexValue, string expected)
    {
        var viewModel = new NumberConverterViewModel();

        // Null is assigned to the other two properties after the bad value, so the check only
        // passes if those assignments leave the error message in place.
        viewModel.DecimalValue = decimalValue;
        viewModel.BinaryValue = binaryValue;
        viewModel.HexDecimalValue = hexValue;

        Assert.StartsWith(expected, viewModel.StatusMessage);
    }
}
