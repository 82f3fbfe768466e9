namespace FrameworkExtensions;

public static class CommonUtils
{
    /// <summary>
    /// Whether this process can create a file in the folder, found by creating and deleting one.
    /// </summary>
    public static bool HasWriteAccessToFolder(string folderPath)
    {
        try
        {
            var probeFilePath = Path.Combine(folderPath, Path.GetRandomFileName());
            using (File.Create(probeFilePath, 1, FileOptions.DeleteOnClose))
            {
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
