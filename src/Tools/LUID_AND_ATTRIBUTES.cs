using System;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools 
{

    /// <summary>
    /// The LUID_AND_ATTRIBUTES structure represents a LUID and its attributes.
    /// </summary>
    /// <remarks>
    /// For more information see: http://msdn.microsoft.com/de-de/library/windows/desktop/aa379262%28v=vs.85%29.aspx
    /// </remarks>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LUID_AND_ATTRIBUTES
    {
        /// <summary>
        /// The LUID has to come first and Attributes second; with Pack = 1 the structure is 12
        /// bytes and reordering breaks marshalling.
        /// </summary>
        public LUID Luid;
        public Int32 Attributes;
    }
}
