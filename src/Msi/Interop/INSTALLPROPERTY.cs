/*
 * Names the product and patch properties that can be queried, each tied to a fixed integer;
 * members are listed out of numeric order, so the value, not the position, is what counts.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    public enum INSTALLPROPERTY {
        Uninstallable = 0x11,
        State = 0x12,
        PatchType = 0x13,
        /// <summary>
        /// Written in decimal while its neighbours are hex: 20 is 0x14, which fills the gap between
        /// PatchType 0x13 and DisplayName 0x15.
        /// </summary>
        LUAEnabled = 20,
        DisplayName = 0x15,
        MoreInfoURL = 0x16,
        LastUsedSource = 0x17,
        LastUsedType = 0x18,
        MediaPackagePath = 0x19,
        DiskPrompt = 0x1a,
        InstalledProductName = 0,
        VersionString = 1,
        HelpLink = 2,
        HelpTelephone = 3,
        InstallLocation = 4,
        InstallSource = 5,
        InstallDate = 6,
        Publisher = 7,
        LocalPackage = 8,
        URLInfoAbout = 9,
        URLUpdateInfo = 10,
        VersionMinor = 11,
        VersionMajor = 12,
        ProductID = 13,
        RegCompany = 14,
        RegOwner = 15,
        UninstallString = 0x10
    }
}
