using System;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools
{
    /// <summary>
    /// The TOKEN_PRIVILEGES structure with room for one privilege: the count, then one LUID and
    /// its attributes, 16 bytes with Pack = 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TOKEN_PRIVILEGES
    {
        public Int32 PrivilegeCount;
        public LUID_AND_ATTRIBUTES Privileges;
    }
}
