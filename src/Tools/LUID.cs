using System;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools 
{
    /// <summary>
    /// The LUID structure is 64-bit value that is guaranteed to be unique
    /// only on the system on which it was generated. The uniqueness of a
    /// locally unique identifier (LUID) is guaranteed only until the system is restarted.
    /// </summary>
    /// <remarks>
    /// For more information see: http://msdn.microsoft.com/de-de/library/windows/desktop/aa379261%28v=vs.85%29.aspx
    /// </remarks>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LUID
    {
        /// <summary>
        /// Pack = 1 with two 32-bit fields gives an 8-byte layout; the field order must stay low
        /// part first to match the native structure.
        /// </summary>
        public Int32 LowPart;
        public Int32 HighPart;
    }
}
