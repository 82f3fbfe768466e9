using System.Runtime.InteropServices;

namespace Disassembler.Updates
{
    /// <summary>
    /// Velopack release channels for the Windows targets this product ships.
    /// <see cref="ForThisArch"/> picks the ARM64 channel on ARM64 and the x64 channel otherwise.
    /// </summary>
    public static class UpdateChannel
    {
        public const string WinX64 = "win-x64";
        public const string WinArm64 = "win-arm64";

        public static string ForThisArch()
        {
            return RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? WinArm64 : WinX64;
        }
    }
}
