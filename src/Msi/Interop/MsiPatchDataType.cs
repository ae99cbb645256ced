/*
 * No values are given explicitly, so PatchFile is 0, XmlPath 1 and XmlBlob 2, and reordering the
 * members changes them.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum MSIPATCHDATATYPE {
        PatchFile,
        XmlPath,
        XmlBlob
    }
}
