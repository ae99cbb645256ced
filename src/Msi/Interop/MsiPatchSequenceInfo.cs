/*
 * Patch sequence entry marshaled as a struct, so the order of its fields sets its native layout.
 */
namespace Siemens.Automation.Setup.Core.Msi.Interop {
    using System.Runtime.InteropServices;

    public struct MSIPATCHSEQUENCEINFO {
        /// <summary>
        /// The string is marshaled as a pointer to null-terminated UTF-16 text.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string patchData;
        public MSIPATCHDATATYPE patchDataType;
        public int order;
        public uint status;
    }
}
