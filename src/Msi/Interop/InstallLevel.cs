/*
 * Install level bounds: MAXIMUM is 0xFFFF, that is 65535, and DEFAULT is 0.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLLEVEL {
        INSTALLLEVEL_DEFAULT = 0,
        INSTALLLEVEL_MINIMUM = 1,
        INSTALLLEVEL_MAXIMUM = 0xFFFF
    }
}
