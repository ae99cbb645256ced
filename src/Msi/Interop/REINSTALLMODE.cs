/*
 * Reinstall mode flags, each a single bit from bit 0 to bit 10, combined into one uint by bitwise
 * OR; for example FILEMISSING | MACHINEDATA gives 2 | 128 = 130.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop
{
    public enum REINSTALLMODE : uint
    {
        REINSTALLMODE_REPAIR = (1 << 0),
        REINSTALLMODE_FILEMISSING = (1 << 1),
        REINSTALLMODE_FILEOLDERVERSION = (1 << 2),
        REINSTALLMODE_FILEEQUALVERSION = (1 << 3),
        REINSTALLMODE_FILEEXACT = (1 << 4),
        REINSTALLMODE_FILEVERIFY = (1 << 5),
        REINSTALLMODE_FILEREPLACE = (1 << 6),
        REINSTALLMODE_MACHINEDATA = (1 << 7),
        REINSTALLMODE_USERDATA = (1 << 8),
        REINSTALLMODE_SHORTCUT = (1 << 9),
        REINSTALLMODE_PACKAGE = (1 << 10),
    }
}
