namespace Siemens.Automation.Setup.Core.Msi.Interop {
    /// <summary>
    /// CREATEDIRECT and PATCHFILE both equal 4, so the name of a value of 4 is ambiguous.
    /// </summary>
    public enum MSIDBOPENPARAM {
        MSIDBOPEN_READONLY = 0,
        MSIDBOPEN_TRANSACT = 1,
        MSIDBOPEN_DIRECT = 2,
        MSIDBOPEN_CREATE = 3,
        MSIDBOPEN_CREATEDIRECT = 4,
        MSIDBOPEN_PATCHFILE = 4
    }
}
