/*
 * Database open modes; values 0 to 4 equal the OpenDatabase members with matching names, so a cast
 * between the two keeps the meaning.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    /// <summary>
    /// PATCHFILE is 32, as OpenDatabase.OpenPatchReadonly.
    /// </summary>
    public enum MSIDBOPENPARAM {
        MSIDBOPEN_READONLY = 0,
        MSIDBOPEN_TRANSACT = 1,
        MSIDBOPEN_DIRECT = 2,
        MSIDBOPEN_CREATE = 3,
        MSIDBOPEN_CREATEDIRECT = 4,
        MSIDBOPEN_PATCHFILE = 32
    }
}
