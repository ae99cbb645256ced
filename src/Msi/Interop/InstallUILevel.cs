/*
 * UI levels use a uint base: 0 to 5 pick a level, and 0x20 to 0x100 are bits above that range, so
 * BASIC | PROGRESSONLY gives 0x43.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLUILEVEL : uint {
        INSTALLUILEVEL_BASIC = 3,
        INSTALLUILEVEL_DEFAULT = 1,
        INSTALLUILEVEL_ENDDIALOG = 0x80,
        INSTALLUILEVEL_FULL = 5,
        INSTALLUILEVEL_HIDECANCEL = 0x20,
        INSTALLUILEVEL_NOCHANGE = 0,
        INSTALLUILEVEL_NONE = 2,
        INSTALLUILEVEL_PROGRESSONLY = 0x40,
        INSTALLUILEVEL_REDUCED = 4,
        INSTALLUILEVEL_SOURCERESONLY = 0x100
    }
}
