/*
 * Install types use a uint base, so the values are unsigned 32-bit numbers.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLTYPE : uint {
        INSTALLTYPE_DEFAULT = 0,
        INSTALLTYPE_NETWORK_IMAGE = 1,
        INSTALLTYPE_SINGLE_INSTANCE = 2
    }
}
