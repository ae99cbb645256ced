namespace Siemens.Automation.Setup.Core.Msi.Interop {
    using System;

    /// <summary>
    /// The four 32-bit parts of a file's hash as MsiH.MsiGetFileHash returns them. The native call
    /// takes MsiInterop.MSIFILEHASHINFO, which leads with its size.
    /// </summary>
    public struct MSIFILEHASHINFO {
        public Int32 HashPart1;
        public Int32 HashPart2;
        public Int32 HashPart3;
        public Int32 HashPart4;
    }
}
