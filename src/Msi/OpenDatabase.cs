/*
 * Open modes: OpenPatch at 33 is OpenPatchReadonly, 32, OR-ed with Transact, 1.
 */
namespace Siemens.Automation.Setup.Core.Msi {
    public enum OpenDatabase {
        ReadOnly = 0,
        Transact = 1,
        Direct = 2,
        Create = 3,
        CreateDirect = 4,
        OpenPatchReadonly = 32,
        OpenPatch = 33
    }
}
