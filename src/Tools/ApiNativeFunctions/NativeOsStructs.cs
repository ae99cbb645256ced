/*
 * Declares the numeric codes for native Windows edition, product-type, system-metric and
 * processor-architecture queries, plus an empty flags type for the 16-bit suite mask. Each enum's
 * underlying type fixes its width: uint for editions, byte for product type, int for metrics, and
 * ushort for architecture and suite mask. None of these types holds logic. A raw number cast to
 * any of them keeps its value even when no member names it.
 */
namespace Siemens.Automation.Setup.Core.Tools.ApiNativeFunctions 
{
    #region [Enums]

    /// <summary>
    /// Members are not in value order and the codes are sparse, so a code no member names, such as
    /// 0x19, still casts to ProductInfo, but Enum.IsDefined reports false for it and ToString
    /// yields the bare number.
    /// </summary>
    public enum ProductInfo : uint
    {
        PRODUCT_UNKNOWN                        =0x00000000,
        PRODUCT_BUSINESS                       =0x00000006,
        PRODUCT_BUSINESS_N                     =0x00000010,
        PRODUCT_CLUSTER_SERVER                 =0x00000012,
        PRODUCT_DATACENTER_SERVER              =0x00000008,
        PRODUCT_DATACENTER_SERVER_CORE         =0x0000000C,
        PRODUCT_DATACENTER_SERVER_CORE_V       =0x00000027,
        PRODUCT_DATACENTER_SERVER_V            =0x00000025,
        PRODUCT_ENTERPRISE                     =0x00000004,
        PRODUCT_ENTERPRISE_E                   =0x00000046,
        PRODUCT_ENTERPRISE_N                   =0x0000001B,
        PRODUCT_ENTERPRISE_SERVER              =0x0000000A,
        PRODUCT_ENTERPRISE_SERVER_CORE         =0x0000000E,
        PRODUCT_ENTERPRISE_SERVER_CORE_V       =0x00000029,
        PRODUCT_ENTERPRISE_SERVER_IA64         =0x0000000F,
        PRODUCT_ENTERPRISE_SERVER_V            =0x00000026,
        PRODUCT_HOME_BASIC                     =0x00000002,
        PRODUCT_HOME_BASIC_E                   =0x00000043,
        PRODUCT_HOME_BASIC_N                   =0x00000005,
        PRODUCT_HOME_PREMIUM                   =0x00000003,
        PRODUCT_HOME_PREMIUM_E                 =0x00000044,
        PRODUCT_HOME_PREMIUM_N                 =0x0000001A,
        PRODUCT_HOME_SERVER                    =0x00000013,
        PRODUCT_HYPERV                         =0x0000002A,
        PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT=0x0000001E,
        PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING=0x00000020,
        PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY =0x0000001F,
        PRODUCT_PROFESSIONAL                   =0x00000030,
        PRODUCT_PROFESSIONAL_E                 =0x00000045,
        PRODUCT_PROFESSIONAL_N                 =0x00000031,
        PRODUCT_SERVER_FOR_SMALLBUSINESS       =0x00000018,
        PRODUCT_SERVER_FOR_SMALLBUSINESS_V     =0x00000023,
        PRODUCT_SERVER_FOUNDATION              =0x00000021,
        PRODUCT_SMALLBUSINESS_SERVER           =0x00000009,
        PRODUCT_STANDARD_SERVER                =0x00000007,
        PRODUCT_STANDARD_SERVER_CORE           =0x0000000D,
        PRODUCT_STANDARD_SERVER_CORE_V         =0x00000028,
        PRODUCT_STANDARD_SERVER_V              =0x00000024,
        PRODUCT_STARTER                        =0x0000000B,
        PRODUCT_STARTER_E                      =0x00000042,
        PRODUCT_STARTER_N                      =0x0000002F,
        PRODUCT_STORAGE_ENTERPRISE_SERVER      =0x00000017,
        PRODUCT_STORAGE_EXPRESS_SERVER         =0x00000014,
        PRODUCT_STORAGE_STANDARD_SERVER        =0x00000015,
        PRODUCT_STORAGE_WORKGROUP_SERVER       =0x00000016,
        /// <summary>
        /// Shares 0 with PRODUCT_UNKNOWN, so both names are the same value and an equality check
        /// against either one matches a zero code; which of the two names ToString prints for 0 is
        /// not fixed.
        /// </summary>
        PRODUCT_UNDEFINED                      =0x00000000,
        PRODUCT_ULTIMATE                       =0x00000001,
        PRODUCT_ULTIMATE_E                     =0x00000047,
        PRODUCT_ULTIMATE_N                     =0x0000001C,
        PRODUCT_WEB_SERVER                     =0x00000011,
        PRODUCT_WEB_SERVER_CORE                =0x0000001D,
        /// <summary>
        /// The codes jump here from 0x47 to 0x7D, and 0x7F and 0x80, which fall between these four
        /// members, have no name.
        /// </summary>
        PRODUCT_ENTERPRISE_S                   =0x0000007D,
        PRODUCT_ENTERPRISE_S_N                 =0X0000007E,
        PRODUCT_ENTERPRISE_S_EVALUATION        =0x00000081,
        PRODUCT_ENTERPRISE_S_N_EVALUATION      =0x00000082,
    }

    /// <summary>
    /// Byte-sized, the width of the product type field in OSVERSIONINFOEX; because 0 is a member, a
    /// zero-initialized value reads as VER_NT_UNKNOWN.
    /// </summary>
    public enum ProductType : byte
    {
        VER_NT_UNKNOWN                   = 0,
        VER_NT_WORKSTATION               = 1,
        VER_NT_DOMAIN_CONTROLLER         = 2,
        VER_NT_SERVER                    = 3,
    }
    
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms724385(v=vs.85).aspx
    /// </summary>
    public enum SystemMetric : int
    {
        /// <summary>
        /// Only these four metric indexes are named; casting a member to int yields its index
        /// unchanged, for example SM_TABLETPC gives 86.
        /// </summary>
        SM_TABLETPC = 86,
        SM_MEDIACENTER = 87,
        SM_STARTER = 88,
        SM_SERVERR2 = 89,
    }
    /// <summary>
    /// The ushort base keeps a 16-bit width; every value from 0 to 0xFFFF other than 0, 6, 9 and
    /// 0xFFFF has no name.
    /// </summary>
    public enum ProcessorArchitecture : ushort
    {
        PROCESSOR_ARCHITECTURE_INTEL   = 0,
        PROCESSOR_ARCHITECTURE_IA64    = 6, 
        PROCESSOR_ARCHITECTURE_AMD64   = 9,
        PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF
    }

    /// <summary>
    /// The 16-bit suite mask of OSVERSIONINFOEX; its flags are not read here.
    /// </summary>
    [System.Flags]
    public enum SuiteMask : ushort
    {
    }

    #endregion
}
