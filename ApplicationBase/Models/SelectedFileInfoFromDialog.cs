namespace ApplicationBase.Models;

/// <summary>
/// The file chosen in a file dialog (empty when none was) and the filter it was chosen with.
/// </summary>
public record SelectedFileInfoFromDialog(string FilePath, int FilterIndex = 0);
