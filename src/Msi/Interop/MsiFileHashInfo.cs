namespace Siemens.Automation.Setup.Core.Msi.Interop {
    using System;

    /// <summary>
    /// Four consecutive 32-bit fields; their order and count fix the layout handed to native code.
    /// </summary>
    public struct MSIFILEHASHINFO {
        public Int32 HashPart1;
        public Int32 HashPart2;
        public Int32 HashPart3;
        public Int32 HashPart4;
    }
}
