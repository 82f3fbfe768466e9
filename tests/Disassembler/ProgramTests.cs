/*
 * Drives the main view model of the app component through a whole session and checks two release
 * helpers. A project is loaded from hex text, rendered as a listing, an HTML page and assembler
 * source, saved back as the same text, and closed. A malformed load must throw and leave the
 * earlier project as it was. The uninstall feedback URL and the Velopack update service are
 * checked while running outside an installed copy.
 */
using Disassembler.AppComponent.ViewModels;
using Disassembler.Tests.Explorer8051;
using Disassembler.Updates;
using Velopack;

namespace Disassembler.Tests.Disassembler;

public class ProgramTests
{
    [Fact]
    public void MainComponentViewModel_LoadsAHexFileSavesItsTextAndClosesIt()
    {
        var viewModel = new MainComponentViewModel();
        Assert.True(viewModel.IsProjectEmpty);

        viewModel.PerformTaskAfterLoadingFile(DisassemblyServiceTests.SampleProgram);

        Assert.False(viewModel.IsProjectEmpty);
        // The listing has eleven lines: nine decoded instructions, then the two unreached bytes as
        // DB lines.
        Assert.Equal(["LJMP", "RETI", "MOV", "SETB", "ACALL", "JNB", "SJMP", "MOV", "RET", "DB", "DB"], viewModel.Listing.Select(x => x.Mnemonic));
        Assert.Equal(DisassemblyServiceTests.SampleProgram, viewModel.GetContentForSave());
        Assert.Contains("<td>L0030</td>", viewModel.BuildHtmlReport());
        Assert.EndsWith("\t.end" + Environment.NewLine, viewModel.ExportAsm());

        viewModel.CloseProject();

        Assert.True(viewModel.IsProjectEmpty);
        Assert.Empty(viewModel.Listing);
    }

    [Fact]
    public void MainComponentViewModel_RefusesAMalformedFileNamingTheLineAndKeepsWhatWasLoaded()
    {
        var viewModel = new MainComponentViewModel();
        viewModel.PerformTaskAfterLoadingFile(DisassemblyServiceTests.SampleProgram);

        var error = Assert.ThrowsAny<Exception>(() => viewModel.PerformTaskAfterLoadingFile(":03000000020030CB\r\n:01000B0032C3\r\n"));

        Assert.StartsWith("Line 2", error.Message);
        // The failed load must replace neither the text kept for saving nor the listing of the
        // earlier file.
        Assert.Equal(DisassemblyServiceTests.SampleProgram, viewModel.GetContentForSave());
        Assert.Equal(11, viewModel.Listing.Count);
    }

    [Fact]
    public void UninstallFeedback_BuildsTheFeedbackUrlWithAnEscapedVersionWhereThereIsOne()
    {
        // A blank version leaves out the query. Otherwise the version is escaped, so + becomes %2B
        // and a space becomes %20.
        Assert.Equal("https://listener.feedback.example/uninstallproduct/8051hexExplorer",
            UninstallFeedback.BuildFeedbackUrl("8051hexExplorer", " "));
        Assert.Equal("https://listener.feedback.example/uninstallproduct/8051hexExplorer?version=1.2.3%2Bbuild%201",
            UninstallFeedback.BuildFeedbackUrl("8051hexExplorer", "1.2.3+build 1"));
    }

    [Fact]
    public void VelopackUpdateService_OutsideAVelopackInstallIsNotUpdatable()
    {
        // Program.Main runs Velopack's hook before anything else.
        VelopackApp.Build().Run();
        // When the test runner is not inside a Velopack install, the service must report that it
        // cannot update.
        var updateService = new VelopackUpdateService(UpdateFeed.ForThisProduct(), UpdateChannel.ForThisArch());

        Assert.False(updateService.IsUpdatable);
    }
}
