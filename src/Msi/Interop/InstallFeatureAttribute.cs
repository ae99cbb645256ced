/*
 * Feature attribute values, each a separate bit, so they can be OR-ed: FAVORLOCAL | FOLLOWPARENT
 * gives 5, even without a Flags attribute.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLFEATUREATTRIBUTE {
        INSTALLFEATUREATTRIBUTE_DISALLOWADVERTISE = 0x10,
        INSTALLFEATUREATTRIBUTE_FAVORADVERTISE = 8,
        INSTALLFEATUREATTRIBUTE_FAVORLOCAL = 1,
        INSTALLFEATUREATTRIBUTE_FAVORSOURCE = 2,
        INSTALLFEATUREATTRIBUTE_FOLLOWPARENT = 4,
        INSTALLFEATUREATTRIBUTE_NOUNSUPPORTEDADVERTISE = 0x20
    }
}
