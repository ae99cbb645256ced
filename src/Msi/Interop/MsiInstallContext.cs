/*
 * Install context values: ALL is 7, the OR of USERMANAGED 1, USERUNMANAGED 2 and MACHINE 4, while
 * FIRSTVISIBLE and NONE both equal 0.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MSIINSTALLCONTEXT {
        MSIINSTALLCONTEXT_ALL = 7,
        MSIINSTALLCONTEXT_ALLUSERMANAGED = 8,
        MSIINSTALLCONTEXT_FIRSTVISIBLE = 0,
        MSIINSTALLCONTEXT_MACHINE = 4,
        MSIINSTALLCONTEXT_NONE = 0,
        MSIINSTALLCONTEXT_USERMANAGED = 1,
        MSIINSTALLCONTEXT_USERUNMANAGED = 2
    }
}
