/*
 * Chooses between column names, which is 0, and column types, which is 1.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MSICOLINFO {
        MSICOLINFO_NAMES = 0,
        MSICOLINFO_TYPES = 1
    }
}
